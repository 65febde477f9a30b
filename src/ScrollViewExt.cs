/*
 * Passes begin-drag, drag and end-drag pointer events received on this object to the assigned
 * ScrollRect, so dragging here scrolls that view. Each handler does nothing when scrollRect is
 * unassigned.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ScrollViewExt : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public ScrollRect scrollRect;

    #region implements IBeginDragHandler, IDragHandler, IEndDragHandler

    public void OnBeginDrag(PointerEventData pointerEventData)
    {
        //滑动开始
        if (scrollRect)
        {
            // The same PointerEventData goes to the ScrollRect in begin, drag, end order, so one
            // ScrollRect should stay assigned for the whole drag.
            scrollRect.OnBeginDrag(pointerEventData);
        }
    }

    public void OnDrag(PointerEventData pointerEventData)
    {
        //滑动中
        if (scrollRect)
        {
            scrollRect.OnDrag(pointerEventData);
        }
    }

    public void OnEndDrag(PointerEventData pointerEventData)
    {
        //滑动结束
        if (scrollRect)
        {
            scrollRect.OnEndDrag(pointerEventData);
        }
    }

    #endregion
}
