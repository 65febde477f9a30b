/*
 * Receives pointer clicks on its own object and passes each one through to one configured target,
 * either a RectTransform, a set of map grid cells or a physics collider, only when the click lands
 * on that target. The Set methods pick the target kind. OnPointerClick throttles clicks by
 * clickInterval, runs the matching hit test, forwards hits with ExecuteEvents and reports the
 * outcome through onClicked. Each hit test returns true when the point misses its target and false
 * when it hits.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using System.Collections.Generic;
using DRAVIREX;
using System;

public class ReverseTouch : MonoBehaviour, IPointerClickHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public Toggle.ToggleEvent onClicked { get; protected set; } = new Toggle.ToggleEvent();

    private enum ClickType
    {
        None, UI, MapGrid, Collider,
    }

    private ClickType clickType = ClickType.None;
    /// <summary>
    /// In MapGrid and Collider modes this is the object that receives the forwarded click, not a
    /// hit-test area.
    /// </summary>
    [SerializeField] private Transform targetUI;
    private List<Vector2Int> targetGrids = new List<Vector2Int>();
    [SerializeField] private Collider targetCollider;

    private DateTime time;
    private float clickInterval;

    public void ResetTouch()
    {
        clickType = ClickType.None;
    }

    /// <summary>
    /// A null collider leaves the mode at None and returns false, though targetCollider and
    /// targetUI are still overwritten.
    /// </summary>
    public bool SetCollider(Collider collider, Transform tran)
    {
        ResetTouch();
        clickType = collider != null ? ClickType.Collider : ClickType.None;
        targetCollider = collider;
        targetUI = tran;
        return clickType == ClickType.Collider;
    }

    /// <summary>
    /// A plain Transform is refused: the mode becomes None and targetUI keeps its old value.
    /// </summary>
    public bool SetUI(Transform tran)
    {
        ResetTouch();
        if (tran is RectTransform)
        {
            clickType = ClickType.UI;
            targetUI = tran;
        }
        return clickType == ClickType.UI;
    }

    public bool SetMapGrid(int x, int y, Transform tran)
    {
        targetGrids.Clear();
        targetGrids.Add(new UnityEngine.Vector2Int(x, y));
        clickType = ClickType.MapGrid;
        targetUI = tran;
        return true;
    }

    public bool SetMapGrids(UnityEngine.Vector2Int[] grids, Transform tran)
    {
        targetGrids.Clear();
        for(int i = 0; i < grids.Length; ++i)
        {
            targetGrids.Add(grids[i]);
        }
        clickType = ClickType.MapGrid;
        targetUI = tran;
        return true;
    }

    /// <summary>
    /// The wait counts from this call too: with 0.5, a click 0.3 s later is ignored and one 0.6 s
    /// later is handled. Ignored clicks do not restart the wait.
    /// </summary>
    public void SetClickInterval(float interval)
    {
        time = System.DateTime.Now;
        clickInterval = interval;
    }

    private bool RaycastUI(Vector2 sp, Camera eventCamera)
    {
        // A target that is this object itself always counts as a miss. After the rectangle test,
        // an active raycast-target Graphic refines the hit with its own Raycast.
        if (targetUI && targetUI.gameObject != this.gameObject)
        {
            var cover = RectTransformUtility.RectangleContainsScreenPoint(targetUI as RectTransform, sp, eventCamera);
            if (cover)
            {
                var g = targetUI.GetComponent<Graphic>();
                if (g && g.isActiveAndEnabled && g.raycastTarget)
                {
                    cover = g.Raycast(sp, eventCamera);
                }
            }
            return !cover;
        }
        return true;
    }

    private bool RaycastMapGrid(Vector2 sp)
    {
        // A hit means the cell MapPositionHelper.SelectMapPos returns for the point equals any
        // listed cell.
        var p = DRAVIREX.MapPositionHelper.SelectMapPos(sp);
        foreach(var t in targetGrids)
        {
            if(p.x == t.x && p.y == t.y)
            {
                return false;
            }
        }
        return true;
    }

    private bool RaycastCollider(Vector2 sp)
    {
        var cam = Camera.current ?? Camera.main;
        if (cam && targetCollider != null)
        {
            var ray = cam.ScreenPointToRay(sp);
            // Any collider along the ray within 10000 units counts, even one behind others.
            var rs = Physics.RaycastAll(ray, 10000f);
            foreach (var r in rs)
            {
                if (targetCollider == r.collider) return false;
            }
            return true;
        }
        return false;
    }

    public bool Raycast(Vector2 sp, Camera eventCamera)
    {
        switch(clickType)
        {
            case ClickType.UI:
                return RaycastUI(sp, eventCamera);
            case ClickType.MapGrid:
                return RaycastMapGrid(sp);
            case ClickType.Collider:
                return RaycastCollider(sp);
            default:
                return false;
        }
    }

    /// <summary>
    /// Looks on the target and then its direct parent, preferring a Selectable over a
    /// LongPressButton.
    /// </summary>
    public GameObject GetSelectable(Transform tr)
    {
        var s = tr.GetComponent<Selectable>();
        if (s == null)
            s = tr.parent.GetComponent<Selectable>();
        if (s != null) return s.gameObject;

        var l = tr.GetComponent<LongPressButton>();
        if (l == null)
            l = tr.parent.GetComponent<LongPressButton>();
        if (l != null) return l.gameObject;

        return null;
    }

    public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
    {
        if ((System.DateTime.Now - time).TotalSeconds > clickInterval)
        {
            time = System.DateTime.Now;
            bool success = false;
            switch (clickType)
            {
                case ClickType.UI:
                    success = !RaycastUI(eventData.position, eventData.enterEventCamera);
                    if (success)
                    {
                        // The click goes to the Selectable or LongPressButton object rather than
                        // targetUI, so a graphic directly under a button still triggers the
                        // button.
                        var t = GetSelectable(targetUI);
                        if (t)
                        {
                            ExecuteEvents.CanHandleEvent<IPointerClickHandler>(t);
                            ExecuteEvents.Execute(t, eventData, ExecuteEvents.pointerClickHandler);
                        }
                        else
                        {
                            Debug.LogError("[ReverseTouch] UI 穿透失败: " + targetUI.name + " 无法找到对应的Selectable！");
                        }

                    }
                    break;
                case ClickType.MapGrid:
                    success = !RaycastMapGrid(eventData.position);
                    if (success)
                    {
                        ExecuteEvents.Execute(targetUI.gameObject, eventData, ExecuteEvents.pointerClickHandler);
                    }
                    break;
                case ClickType.Collider:
                    success = !RaycastCollider(eventData.position);
                    if (success)
                    {
                        ExecuteEvents.Execute(targetUI.gameObject, eventData, ExecuteEvents.pointerClickHandler);
                    }
                    break;
            }
            // onClicked fires for every click past the interval, with false for misses and for
            // mode None.
            onClicked?.Invoke(success);
        }
    }

    /// <summary>
    /// The empty drag handlers still make this object the drag receiver, so drags begun on it are
    /// not passed up to its parents.
    /// </summary>
    public void OnBeginDrag(UnityEngine.EventSystems.PointerEventData eventData)
    {
        
    }

    public void OnDrag(UnityEngine.EventSystems.PointerEventData eventData)
    {

    }

    public void OnEndDrag(UnityEngine.EventSystems.PointerEventData eventData)
    {

    }
}
