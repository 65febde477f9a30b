/*
 * Forwards a pointer event to an object beneath the one that received it, so that clicks can pass
 * through stacked UI.
 */
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class EventSystemEx
{
    /// <summary>
    /// 渗透UGUI事件系统
    /// </summary>
    /// <param name="data"></param>
    public static void PassEvent<T>(PointerEventData data, ExecuteEvents.EventFunction<T> function) where T : IEventSystemHandler
    {
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(data, results);
        var currentObject = data.pointerCurrentRaycast.gameObject;
        for (int i = 0; i < results.Count; i++)
        {
            // Sends function to the first raycast hit other than the current object and then
            // stops, so at most one object receives it.
            if (currentObject != results[i].gameObject)
            {
                ExecuteEvents.Execute(results[i].gameObject, data, function);
                break;
            }
        }
    }
}
