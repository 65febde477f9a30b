/*
 * Keeps an object positioned over a map tile, recomputing the position every frame in Update.
 * Until SetFlowTile sets coordinates they are -1, and OnEnable then skips placement.
 */
using UnityEngine;

public class FlowTileComponent : MonoBehaviour
{
    public int x { get; protected set; } = -1;
    public int y { get; protected set; } = -1;
    public Vector2 offset;

    public void SetFlowTile(int _x, int _y)
    {
        x = _x;
        y = _y;
    }

    private void OnEnable()
    {
        if (x >= 0 && y >= 0)
        {
            updateLocation();
        }
    }
    private void Update()
    {
        updateLocation();
    }

    void updateLocation()
    {
        Vector2 pos = DRAVIREX.MapPositionHelper.WorldPosToScreenPos(DRAVIREX.MapPositionHelper.CaulculateTilePosBiasWith(x, y));
        transform.position = (Vector3)(pos + offset * CanvasAdaptor.ScaleFactor);
    }
}
