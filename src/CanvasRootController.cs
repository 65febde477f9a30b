using UnityEngine;

/// <summary>
/// Marks the UI root canvas: UnityExtension.GetRootCanvas finds it (its own Canvas, or the one above
/// it), and MessageBox puts its boxes there.
/// </summary>
[DisallowMultipleComponent]
public class CanvasRootController : MonoBehaviour
{
    public Canvas Canvas
    {
        get
        {
            var canvas = GetComponent<Canvas>();
            return canvas != null ? canvas : GetComponentInParent<Canvas>();
        }
    }
}
