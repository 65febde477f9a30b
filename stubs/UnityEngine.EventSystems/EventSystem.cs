// Stand-in for UnityEngine.EventSystems (EventSystem, BaseEventData, PointerEventData, RaycastResult,
// UIBehaviour, the handler interfaces, ExecuteEvents) (Unity is not on this machine; README, "Stand-ins").
// ExecuteEvents really calls the handlers on a GameObject's components. EventSystem.RaycastAll hits the active
// Graphics that are raycast targets under a screen point (screen-space overlay: a canvas unit is a pixel),
// topmost first. Nothing reads a real pointer: the player or a test sends the events.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
    public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }

    /// <summary>Base of the UI components: a MonoBehaviour whose messages are overridable.</summary>
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void Start() { }
        protected virtual void OnDisable() { }
        protected virtual void OnDestroy() { }
        public virtual bool IsActive() => isActiveAndEnabled;
        protected virtual void OnRectTransformDimensionsChange() { }
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { currentInputModule = null; }
        /// <summary>
        /// Always null in this stub; in Unity it is the input module of the EventSystem passed to
        /// the constructor, which is not kept here.
        /// </summary>
        public object currentInputModule { get; }
        /// <summary>
        /// Never becomes true: this stub has no Use(), which in Unity marks the event as used.
        /// </summary>
        public bool used { get; private set; }
        public void Reset() => used = false;
    }

    public struct RaycastResult
    {
        GameObject m_GameObject;
        public GameObject gameObject { get => m_GameObject; set => m_GameObject = value; }
        public object module;
        public float index;
        public int depth;
        public Vector3 worldPosition;
        public Vector2 screenPosition;
        public void Clear() => this = default;
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left = 0, Right = 1, Middle = 2 }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

        public RaycastResult pointerCurrentRaycast { get; set; }
        public RaycastResult pointerPressRaycast { get; set; }
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 pressPosition { get; set; }
        public InputButton button { get; set; }
        /// <summary>
        /// A camera only when module itself is one; Unity asks the raycaster in module for its
        /// eventCamera. RaycastAll here leaves module null, so both are null after it.
        /// </summary>
        public Camera enterEventCamera => pointerCurrentRaycast.module as Camera;
        public Camera pressEventCamera => pointerPressRaycast.module as Camera;
    }

    public class EventSystem : UIBehaviour
    {
        static EventSystem s_Current;
        /// <summary>The scene's EventSystem; one is made on first use when the scene has none.</summary>
        public static EventSystem current
        {
            get
            {
                // Unlike Unity, whose current is null while no EventSystem is enabled.
                if (!s_Current) s_Current = FindObjectOfType<EventSystem>() ?? new GameObject("EventSystem").AddComponent<EventSystem>();
                return s_Current;
            }
            set => s_Current = value;
        }

        public GameObject currentSelectedGameObject { get; private set; }
        public bool alreadySelecting { get; private set; }

        public void SetSelectedGameObject(GameObject selected) => SetSelectedGameObject(selected, new BaseEventData(this));
        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            // A call from a select or deselect handler runs nested here; Unity refuses it with an
            // error while alreadySelecting is true.
            if (selected == currentSelectedGameObject) return;
            alreadySelecting = true;
            ExecuteEvents.Execute(currentSelectedGameObject, pointer, ExecuteEvents.deselectHandler);
            currentSelectedGameObject = selected;
            ExecuteEvents.Execute(currentSelectedGameObject, pointer, ExecuteEvents.selectHandler);
            alreadySelecting = false;
        }

        /// <summary>The raycast-target Graphics under eventData.position, topmost (drawn last) first.</summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            // Every Graphic in the scene is tested; in Unity only those of a canvas with a
            // GraphicRaycaster are hit.
            var hits = FindObjectsOfType<Graphic>()
                .Where(g => g.raycastTarget && g.isActiveAndEnabled && g.depth >= 0
                            && RectTransformUtility.RectangleContainsScreenPoint(g.rectTransform, eventData.position, null)
                            && g.Raycast(eventData.position, null))
                .Select(g => (g, key: DrawOrder(g.transform)))
                .OrderByDescending(x => x.key, Comparer<int[]>.Create(CompareOrder))
                .ToList();
            for (int i = 0; i < hits.Count; i++)
                raycastResults.Add(new RaycastResult
                {
                    gameObject = hits[i].g.gameObject, index = i, depth = hits.Count - i,
                    screenPosition = eventData.position, worldPosition = hits[i].g.transform.position,
                });
        }

        /// <summary>Sibling indexes from the root: a later path is drawn later, so on top.</summary>
        static int[] DrawOrder(Transform t)
        {
            var path = new List<int>();
            for (; t is not null; t = t.parent) path.Insert(0, t.GetSiblingIndex());
            return path.ToArray();
        }
        static int CompareOrder(int[] a, int[] b)
        {
            for (int i = 0; i < Math.Min(a.Length, b.Length); i++)
                if (a[i] != b[i]) return a[i].CompareTo(b[i]);
            return a.Length.CompareTo(b.Length);
        }

        protected override void OnEnable() { if (!s_Current) s_Current = this; }
        protected override void OnDisable() { if (s_Current == this) s_Current = null; }
    }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        public static T ValidateEventData<T>(BaseEventData data) where T : class
        {
            if (!(data is T t)) throw new ArgumentException($"Invalid type: {data?.GetType()} passed to event expecting {typeof(T)}");
            return t;
        }

        public static readonly EventFunction<IPointerDownHandler> pointerDownHandler = (h, d) => h.OnPointerDown(ValidateEventData<PointerEventData>(d));
        public static readonly EventFunction<IPointerUpHandler> pointerUpHandler = (h, d) => h.OnPointerUp(ValidateEventData<PointerEventData>(d));
        public static readonly EventFunction<IPointerClickHandler> pointerClickHandler = (h, d) => h.OnPointerClick(ValidateEventData<PointerEventData>(d));
        public static readonly EventFunction<IBeginDragHandler> beginDragHandler = (h, d) => h.OnBeginDrag(ValidateEventData<PointerEventData>(d));
        public static readonly EventFunction<IDragHandler> dragHandler = (h, d) => h.OnDrag(ValidateEventData<PointerEventData>(d));
        public static readonly EventFunction<IEndDragHandler> endDragHandler = (h, d) => h.OnEndDrag(ValidateEventData<PointerEventData>(d));
        public static readonly EventFunction<ISelectHandler> selectHandler = (h, d) => h.OnSelect(d);
        public static readonly EventFunction<IDeselectHandler> deselectHandler = (h, d) => h.OnDeselect(d);

        /// <summary>
        /// Unity sends nothing to a GameObject inactive in the hierarchy; here only Behaviours are
        /// checked, so other components on an inactive object still get the event.
        /// </summary>
        static IEnumerable<T> Handlers<T>(GameObject target) where T : IEventSystemHandler =>
            target.GetComponents<Component>().Where(c => c is T && (!(c is Behaviour b) || b.isActiveAndEnabled)).Cast<T>();

        /// <summary>Calls the handler on every active component of target that implements T; true if any did.</summary>
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            if (target == null) return false;
            var handlers = Handlers<T>(target).ToList();
            foreach (var h in handlers)
            {
                try { functor(h, eventData); }
                catch (Exception e) { Debug.LogException(e); }
            }
            return handlers.Count > 0;
        }

        public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction) where T : IEventSystemHandler
        {
            GameObject handler = GetEventHandler<T>(root);
            if (handler != null) Execute(handler, eventData, callbackFunction);
            return handler;
        }

        public static bool CanHandleEvent<T>(GameObject go) where T : IEventSystemHandler => go != null && Handlers<T>(go).Any();

        public static GameObject GetEventHandler<T>(GameObject root) where T : IEventSystemHandler
        {
            for (Transform t = root != null ? root.transform : null; t is not null; t = t.parent)
                if (CanHandleEvent<T>(t.gameObject)) return t.gameObject;
            return null;
        }
    }
}
