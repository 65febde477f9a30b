// Stand-in for UnityEngine.UI's Graphic, MaskableGraphic, Image, RawImage, Text, VertexHelper and
// CanvasScaler (Unity is not on this machine; README, "Stand-ins"). Nothing is drawn: they keep their state
// (colour, material, sprite, fill, text) under Unity's serialized field names, so prefab descriptions can
// set them. Graphic.Raycast asks the ICanvasRaycastFilters and CanvasGroups on its object and parents.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public struct UIVertex
    {
        public Vector3 position;
        public Vector3 normal;
        public Color32 color;
        public Vector4 uv0;
    }

    public class VertexHelper : IDisposable
    {
        readonly List<UIVertex> m_Verts = new List<UIVertex>();
        readonly List<int> m_Indices = new List<int>();
        public void Clear() { m_Verts.Clear(); m_Indices.Clear(); }
        public void AddVert(Vector3 position, Color32 color, Vector4 uv0) =>
            m_Verts.Add(new UIVertex { position = position, color = color, uv0 = uv0, normal = Vector3.back });
        public void AddTriangle(int idx0, int idx1, int idx2) { m_Indices.Add(idx0); m_Indices.Add(idx1); m_Indices.Add(idx2); }
        public void Dispose() => Clear();
    }

    [DisallowMultipleComponent]
    public abstract class Graphic : UIBehaviour
    {
        static Material s_DefaultUI;
        public static Material defaultGraphicMaterial => s_DefaultUI ??= new Material(Shader.Find("UI/Default")) { name = "Default UI Material" };

        [SerializeField] protected Material m_Material;
        [SerializeField] Color m_Color = Color.white;
        [SerializeField] bool m_RaycastTarget = true;
        [NonSerialized] RectTransform m_RectTransform;

        public virtual Color color { get => m_Color; set { if (m_Color == value) return; m_Color = value; SetVerticesDirty(); } }
        public virtual bool raycastTarget { get => m_RaycastTarget; set => m_RaycastTarget = value; }
        public virtual Material defaultMaterial => defaultGraphicMaterial;
        public virtual Material material { get => m_Material != null ? m_Material : defaultMaterial; set { if (m_Material == value) return; m_Material = value; SetMaterialDirty(); } }
        public virtual Texture mainTexture => Texture2D.whiteTexture;
        public RectTransform rectTransform => m_RectTransform ??= GetComponent<RectTransform>();
        public Canvas canvas => GetComponentInParent<Canvas>();
        /// <summary>The draw order; -1 when not drawn (inactive).</summary>
        public int depth => isActiveAndEnabled ? 0 : -1;

        public virtual void SetAllDirty() { SetLayoutDirty(); SetVerticesDirty(); SetMaterialDirty(); }
        public virtual void SetLayoutDirty() { }
        public virtual void SetVerticesDirty() { }
        /// <summary>
        /// The three dirty marks do nothing in this stub; in Unity they queue the graphic for a
        /// layout, mesh or material rebuild on the next canvas update.
        /// </summary>
        public virtual void SetMaterialDirty() { }
        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
            Rect r = rectTransform != null ? rectTransform.rect : new Rect();
            Color32 c = color;
            vh.AddVert(new Vector3(r.xMin, r.yMin), c, new Vector4(0, 0, 0, 0));
            vh.AddVert(new Vector3(r.xMin, r.yMax), c, new Vector4(0, 1, 0, 0));
            vh.AddVert(new Vector3(r.xMax, r.yMax), c, new Vector4(1, 1, 0, 0));
            vh.AddVert(new Vector3(r.xMax, r.yMin), c, new Vector4(1, 0, 0, 0));
            vh.AddTriangle(0, 1, 2); vh.AddTriangle(2, 3, 0);
        }

        /// <summary>As Unity: the point is refused by a raycast filter, or a CanvasGroup that blocks no raycasts,
        /// on this object or a parent (up to a group that ignores its parents).</summary>
        public virtual bool Raycast(Vector2 sp, Camera eventCamera)
        {
            if (!isActiveAndEnabled) return false;
            bool ignoreGroups = false;
            // Unlike Unity, the walk does not stop at a Canvas with overrideSorting, so filters
            // and groups above such a canvas are still asked.
            for (Transform t = transform; t is not null; t = t.parent)
            {
                foreach (var c in t.GetComponents<Component>())
                {
                    if (c is Behaviour b && !b.isActiveAndEnabled) continue;
                    if (c is ICanvasRaycastFilter filter && !filter.IsRaycastLocationValid(sp, eventCamera)) return false;
                    if (!ignoreGroups && c is CanvasGroup g)
                    {
                        if (!g.blocksRaycasts) return false;
                        if (g.ignoreParentGroups) ignoreGroups = true;
                    }
                }
            }
            return true;
        }

        /// <summary>The alpha the renderer multiplies in (the colour is left as it is, as in Unity).</summary>
        public float crossFadeAlpha { get; private set; } = 1f;
        /// <summary>
        /// Sets the alpha at once, ignoring duration and ignoreTimeScale; Unity tweens the
        /// CanvasRenderer's alpha over the duration.
        /// </summary>
        public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => crossFadeAlpha = alpha;
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic, ICanvasRaycastFilter
    {
        public enum Type { Simple = 0, Sliced = 1, Tiled = 2, Filled = 3 }
        public enum FillMethod { Horizontal = 0, Vertical = 1, Radial90 = 2, Radial180 = 3, Radial360 = 4 }
        public enum Origin360 { Bottom = 0, Right = 1, Top = 2, Left = 3 }

        [SerializeField] Sprite m_Sprite;
        [NonSerialized] Sprite m_OverrideSprite;
        [SerializeField] Type m_Type = Type.Simple;
        [SerializeField] FillMethod m_FillMethod = FillMethod.Radial360;
        [SerializeField] float m_FillAmount = 1f;
        [SerializeField] bool m_FillClockwise = true;
        [SerializeField] int m_FillOrigin;

        public Sprite sprite { get => m_Sprite; set { if (m_Sprite == value) return; m_Sprite = value; SetAllDirty(); } }
        public Sprite overrideSprite { get => m_OverrideSprite != null ? m_OverrideSprite : sprite; set => m_OverrideSprite = value; }
        public Type type { get => m_Type; set => m_Type = value; }
        public FillMethod fillMethod { get => m_FillMethod; set => m_FillMethod = value; }
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
        public bool fillClockwise { get => m_FillClockwise; set => m_FillClockwise = value; }
        public int fillOrigin { get => m_FillOrigin; set => m_FillOrigin = value; }
        public override Texture mainTexture => overrideSprite != null ? overrideSprite.texture : base.mainTexture;
        /// <summary>
        /// Always true here; Unity's Image tests the sprite's pixel alpha against
        /// alphaHitTestMinimumThreshold when that threshold is above zero.
        /// </summary>
        public virtual bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera) => true;
    }

    public class RawImage : MaskableGraphic
    {
        [SerializeField] Texture m_Texture;
        public Texture texture { get => m_Texture; set { if (m_Texture == value) return; m_Texture = value; SetMaterialDirty(); } }
        public override Texture mainTexture => m_Texture != null ? m_Texture : base.mainTexture;
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] protected string m_Text = "";

        public virtual string text { get => m_Text; set { m_Text = value ?? ""; SetVerticesDirty(); } }
    }

    public class CanvasScaler : UIBehaviour
    {
        public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize, ConstantPhysicalSize }
        public enum ScreenMatchMode { MatchWidthOrHeight = 0, Expand = 1, Shrink = 2 }
        [SerializeField] ScaleMode m_UiScaleMode;
        [SerializeField] Vector2 m_ReferenceResolution = new Vector2(800, 600);
        [SerializeField] ScreenMatchMode m_ScreenMatchMode;
        [SerializeField] float m_MatchWidthOrHeight;
        [SerializeField] float m_ScaleFactor = 1f;

        protected override void OnEnable() => Handle();
        void Update() => Handle();

        /// <summary>As Unity: sets the canvas's scale factor from the screen size and the mode.</summary>
        protected virtual void Handle()
        {
            var canvas = GetComponent<Canvas>();
            // Unity's CanvasScaler also returns when the canvas is not a root canvas; here a
            // nested canvas is scaled too.
            if (canvas == null) return;
            // ConstantPhysicalSize falls through to this fixed factor here, whereas Unity derives
            // that mode's factor from Screen.dpi.
            float factor = m_ScaleFactor;
            if (m_UiScaleMode == ScaleMode.ScaleWithScreenSize && m_ReferenceResolution.x > 0f && m_ReferenceResolution.y > 0f)
            {
                float w = Screen.width / m_ReferenceResolution.x, h = Screen.height / m_ReferenceResolution.y;
                switch (m_ScreenMatchMode)
                {
                    case ScreenMatchMode.Expand: factor = Mathf.Min(w, h); break;
                    case ScreenMatchMode.Shrink: factor = Mathf.Max(w, h); break;
                    default:
                        float log = Mathf.Lerp(Mathf.Log(w, 2f), Mathf.Log(h, 2f), m_MatchWidthOrHeight);
                        factor = Mathf.Pow(2f, log);
                        break;
                }
            }
            canvas.scaleFactor = factor;
        }
    }
}
