// Stand-in members of UnityEngine.Canvas, CanvasGroup and RectTransformUtility (declared in
// stubs/UnityEngine/Shared.cs) that the UI code calls (Unity is not on this machine; README, "Stand-ins").
// Screen-space overlay only: a canvas unit is a screen pixel, so a screen point is taken as a world point.
using System;

namespace UnityEngine
{
    public partial class Canvas : Behaviour
    {
        public float scaleFactor { get; set; } = 1f;
        public Canvas rootCanvas
        {
            get
            {
                Canvas c = this;
                for (Transform t = transform.parent; t is not null; t = t.parent)
                    if (t.GetComponent<Canvas>() is Canvas p) c = p;
                return c;
            }
        }
    }

    public partial class CanvasGroup : Behaviour
    {
        [SerializeField] float m_Alpha = 1f;
        [SerializeField] bool m_Interactable = true;
        [SerializeField] bool m_BlocksRaycasts = true;
        [SerializeField] bool m_IgnoreParentGroups;
        public float alpha { get => m_Alpha; set => m_Alpha = Mathf.Clamp01(value); }
        public bool interactable { get => m_Interactable; set => m_Interactable = value; }
        public bool blocksRaycasts { get => m_BlocksRaycasts; set => m_BlocksRaycasts = value; }
        public bool ignoreParentGroups { get => m_IgnoreParentGroups; set => m_IgnoreParentGroups = value; }
    }

    /// <summary>A filter a Graphic's raycast asks, on its own object and its parents.</summary>
    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }

    public static partial class RectTransformUtility
    {
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint) =>
            RectangleContainsScreenPoint(rect, screenPoint, null);
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            if (rect is null) return false;
            return rect.rect.Contains(rect.InverseTransformPoint(new Vector3(screenPoint.x, screenPoint.y, rect.position.z)));
        }
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = new Vector3(screenPoint.x, screenPoint.y, rect is null ? 0f : rect.position.z);
            return true;
        }
    }
}
