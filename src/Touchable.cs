/*
 * A UI Graphic that draws nothing: it builds an empty mesh and ignores dirty marks, so it can
 * still take raycasts.
 */
using UnityEngine;
using UnityEngine.UI;

public class Touchable : Graphic
{
    public override void SetMaterialDirty() { }
    public override void SetVerticesDirty() { }

    protected override void OnPopulateMesh(VertexHelper vh)
    {
        vh.Clear();
    }
}
