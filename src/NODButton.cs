/*
 * Button whose empty drag handlers make it the drag target, so drags that start on it do not reach
 * parent handlers such as a ScrollRect.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class NODButton : Button, IBeginDragHandler, IEndDragHandler, IDragHandler
{
	public void OnBeginDrag (PointerEventData eventData)
    {
    }
 
    public void OnEndDrag (PointerEventData eventData)
    {
    }
 
    public void OnDrag (PointerEventData eventData)
    {
    }
}
