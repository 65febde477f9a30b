using UnityEngine;

/// <summary>
/// A screen-space HUD item that follows an object of the map: each frame it is placed at the
/// screen position of FlowObject plus offset (in canvas units), like the other map HUD labels.
/// Lua sets its fields (FlowObjectHudWrap).
/// </summary>
public class FlowObjectHud : MonoBehaviour
{
    public Transform _flowObject;
    public Vector3 offset;
    public Camera viewCamera;

    public Transform FlowObject
    {
        get => _flowObject;
        set => _flowObject = value;
    }

    private void LateUpdate()
    {
        if (_flowObject == null)
            return;
        Vector2 pos = DRAVIREX.MapPositionHelper.WorldPosToScreenPos(_flowObject.position);
        transform.position = (Vector3)pos + offset * CanvasAdaptor.ScaleFactor;
    }
}
