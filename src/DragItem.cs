using UnityEngine;

/// <summary>
/// An item a DragGroup can drag. Group is the group it was added to; on a dragged substitute, Source is
/// the item it copies.
/// </summary>
public class DragItem : MonoBehaviour
{
    public DragGroup Group { get; set; }
    public DragItem Source { get; set; }
}
