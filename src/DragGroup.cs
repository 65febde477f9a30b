using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// Drag and drop among registered DragItems. A drag that starts on an item drags a substitute (a copy
/// of the item placed under this group at sibling ZOrder) with the pointer; on release the substitute is
/// removed and onEndDrag says whether the drop landed in dropDownArea. With bThrough, a drag that
/// starts along throughDir is passed on to throughObject instead (for example the ScrollRect that
/// holds the items).
/// </summary>
public class DragGroup : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public enum ThroughDir
    {
        Horizontal,
        Vertical,
    }

    [Serializable]
    public class DragGroupBeganEvent : UnityEvent<DragItem> { }

    /// <summary>The dragged item and whether it was dropped inside dropDownArea.</summary>
    [Serializable]
    public class DragGroupEndEvent : UnityEvent<DragItem, bool> { }

    public GameObject throughObject;
    public ThroughDir throughDir = ThroughDir.Horizontal;
    public int ZOrder = -1;
    public bool bThrough;
    public List<DragItem> dragItems = new List<DragItem>();
    public RectTransform dropDownArea;
    public DragGroupBeganEvent onBeginDrag = new DragGroupBeganEvent();
    public DragGroupEndEvent onEndDrag = new DragGroupEndEvent();

    private DragItem _dragging;
    private DragItem _substitute;
    private bool _passing;

    public void DoAddGragItem(DragItem item)
    {
        if (item && !dragItems.Contains(item))
        {
            dragItems.Add(item);
            item.Group = this;
        }
    }

    public void RemoveItem(DragItem item)
    {
        if (item && dragItems.Remove(item) && item.Group == this)
        {
            item.Group = null;
        }
    }

    public void DoClearDragItems()
    {
        foreach (var item in dragItems)
        {
            if (item && item.Group == this)
            {
                item.Group = null;
            }
        }
        dragItems.Clear();
    }

    /// <summary>The copy being dragged, or null when no drag is on.</summary>
    public DragItem Substitute()
    {
        return _substitute;
    }

    public void RemoveSubstitute()
    {
        if (_substitute)
        {
            Destroy(_substitute.gameObject);
        }
        _substitute = null;
        _dragging = null;
    }

    private DragItem FindItem(GameObject go)
    {
        for (var t = go ? go.transform : null; t != null; t = t.parent)
        {
            var item = t.GetComponent<DragItem>();
            if (item && dragItems.Contains(item))
            {
                return item;
            }
        }
        return null;
    }

    public void OnBeginDrag(PointerEventData pointEvent)
    {
        RemoveSubstitute();
        var delta = pointEvent.position - pointEvent.pressPosition;
        var along = throughDir == ThroughDir.Horizontal
            ? Mathf.Abs(delta.x) > Mathf.Abs(delta.y)
            : Mathf.Abs(delta.y) > Mathf.Abs(delta.x);
        _passing = bThrough && throughObject && along;
        if (_passing)
        {
            ExecuteEvents.Execute(throughObject, pointEvent, ExecuteEvents.beginDragHandler);
            return;
        }
        var item = FindItem(pointEvent.pointerPressRaycast.gameObject ?? pointEvent.pointerCurrentRaycast.gameObject);
        if (!item)
        {
            return;
        }
        _dragging = item;
        var copy = Instantiate(item.gameObject, transform);
        copy.transform.position = item.transform.position;
        if (ZOrder >= 0)
        {
            copy.transform.SetSiblingIndex(ZOrder);
        }
        else
        {
            copy.transform.SetAsLastSibling();
        }
        _substitute = copy.GetComponent<DragItem>();
        _substitute.Source = item;
        onBeginDrag.Invoke(item);
    }

    public void OnDrag(PointerEventData pointEvent)
    {
        if (_passing)
        {
            ExecuteEvents.Execute(throughObject, pointEvent, ExecuteEvents.dragHandler);
            return;
        }
        if (_substitute)
        {
            _substitute.transform.position += (Vector3)pointEvent.delta;
        }
    }

    public void OnEndDrag(PointerEventData pointEvent)
    {
        if (_passing)
        {
            _passing = false;
            ExecuteEvents.Execute(throughObject, pointEvent, ExecuteEvents.endDragHandler);
            return;
        }
        var item = _dragging;
        if (!item)
        {
            return;
        }
        var dropped = dropDownArea && RectTransformUtility.RectangleContainsScreenPoint(dropDownArea, pointEvent.position, pointEvent.pressEventCamera);
        RemoveSubstitute();
        onEndDrag.Invoke(item, dropped);
    }
}
