using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>The prototype map's camera: tells MapManager when the map is clicked.</summary>
public class CameraController : MonoBehaviour, IPointerClickHandler
{
    public Action<PointerEventData> OnClicked;

    public void OnPointerClick(PointerEventData eventData)
    {
        OnClicked?.Invoke(eventData);
    }
}
