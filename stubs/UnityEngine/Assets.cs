// Stand-in for UnityEngine's asset and rendering types (Unity is not on this machine; README, "Stand-ins").
// Nothing is drawn or played: they keep their state only. Art loads as blank placeholders of the asked type.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public partial class ScriptableObject : Object
    {
        /// <summary>
        /// Keeps state for asset and rendering types without drawing or playing anything. Textures
        /// hold a pixel array, materials keep properties in a dictionary keyed by the ids that
        /// Shader.PropertyToID hands out, renderers keep a material array, and sprites and meshes
        /// work out their bounds from their own data. CreateInstance sends Awake and then OnEnable
        /// through Engine.CallMessage.
        /// </summary>
        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            Engine.CallMessage(so, "Awake");
            Engine.CallMessage(so, "OnEnable");
            return so;
        }
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
    }

    public partial class TextAsset : Object
    {
        readonly byte[] m_Bytes;
        public TextAsset() : this("") { }
        public TextAsset(string text) { m_Bytes = Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(byte[] bytes) { m_Bytes = bytes; }
        public byte[] bytes => m_Bytes;
        public string text => Encoding.UTF8.GetString(m_Bytes);
        public override string ToString() => text;
    }

    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, BGRA32 = 14 }
    public enum FilterMode { Point, Bilinear, Trilinear }

    public partial class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
    }

    /// <summary>A texture that keeps its pixels in memory; created blank (clear) like a placeholder.</summary>
    public partial class Texture2D : Texture
    {
        Color[] m_Pixels;
        public TextureFormat format { get; }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            base.width = width; base.height = height; format = textureFormat;
            m_Pixels = new Color[width * height];
        }
        public static Texture2D whiteTexture
        {
            get { var t = new Texture2D(4, 4); t.SetPixels(Enumerable.Repeat(Color.white, 16).ToArray()); return t; }
        }
        public Color[] GetPixels() => (Color[])m_Pixels.Clone();
        public void SetPixels(Color[] colors) => Array.Copy(colors, m_Pixels, Math.Min(colors.Length, m_Pixels.Length));
        public bool Resize(int w, int h) { base.width = w; base.height = h; m_Pixels = new Color[w * h]; return true; }
    }

    public enum SpriteMeshType { FullRect, Tight }

    public partial class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100f;
        public Vector4 border { get; private set; }
        public Bounds bounds => new Bounds(
            new Vector3((rect.width / 2f - pivot.x) / pixelsPerUnit, (rect.height / 2f - pivot.y) / pixelsPerUnit, 0f),
            new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f));

        /// <summary>pivot is given relative to the rect (0..1), as in Unity; the property returns pixels.</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f,
            uint extrude = 0, SpriteMeshType meshType = SpriteMeshType.Tight, Vector4 border = default)
        {
            return new Sprite
            {
                texture = texture, rect = rect, pixelsPerUnit = pixelsPerUnit, border = border,
                pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), name = texture ? texture.name : "",
            };
        }
    }

    public partial class Shader : Object
    {
        static readonly Dictionary<string, int> s_Ids = new Dictionary<string, int>();
        /// <summary>
        /// Any name gives a new shader here, unlike Unity, where Shader.Find returns null for a
        /// shader it cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
        public static int PropertyToID(string name)
        {
            lock (s_Ids)
            {
                if (!s_Ids.TryGetValue(name, out int id)) s_Ids[name] = id = s_Ids.Count + 1;
                return id;
            }
        }
    }

    /// <summary>A material keeps its shader and properties by id.</summary>
    public partial class Material : Object
    {
        readonly Dictionary<int, object> m_Props = new Dictionary<int, object>();
        readonly HashSet<string> m_Keywords = new HashSet<string>();
        public Shader shader { get; set; }
        public int renderQueue { get; set; } = 2000;
        public Material(Shader shader) { this.shader = shader; name = shader ? shader.name : ""; }
        public Material(Material source)
        {
            shader = source.shader; name = source.name; renderQueue = source.renderQueue;
            foreach (var kv in source.m_Props) m_Props[kv.Key] = kv.Value;
            m_Keywords.UnionWith(source.m_Keywords);
        }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }

        T Get<T>(int id) => m_Props.TryGetValue(id, out var v) && v is T t ? t : default;
        public void SetFloat(string name, float v) => m_Props[Shader.PropertyToID(name)] = v;
        public float GetFloat(string name) => Get<float>(Shader.PropertyToID(name));
        public void SetColor(string name, Color v) => m_Props[Shader.PropertyToID(name)] = v;
        public Color GetColor(string name) => m_Props.TryGetValue(Shader.PropertyToID(name), out var v) && v is Color c ? c : Color.white;
        public void SetVector(string name, Vector4 v) => m_Props[Shader.PropertyToID(name)] = v;
        public void SetTexture(string name, Texture v) => m_Props[Shader.PropertyToID(name)] = v;
        public Texture GetTexture(string name) => Get<Texture>(Shader.PropertyToID(name));
    }

    public partial class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public int[] triangles { get; set; } = new int[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Vector3[] normals { get; set; } = new Vector3[0];
        public Color[] colors { get; set; } = new Color[0];
        public Bounds bounds { get; set; }
        public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; uv = new Vector2[0]; normals = new Vector3[0]; colors = new Color[0]; }
        public void RecalculateBounds()
        {
            if (vertices.Length == 0) { bounds = new Bounds(); return; }
            var b = new Bounds(vertices[0], Vector3.zero);
            foreach (var v in vertices) b.Encapsulate(v);
            bounds = b;
        }
    }

    /// <summary>Renderers draw nothing here; they keep materials, sorting and visibility.</summary>
    public partial class Renderer : Component
    {
        [SerializeField] Material[] m_Materials = new Material[0];
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public Material sharedMaterial { get => m_Materials.FirstOrDefault(); set => m_Materials = new[] { value }; }
        /// <summary>
        /// Reading material returns the shared material here, while Unity's Renderer.material makes
        /// a copy for this renderer and returns that copy.
        /// </summary>
        public Material material { get => sharedMaterial; set => sharedMaterial = value; }
        public Material[] sharedMaterials { get => m_Materials; set => m_Materials = value ?? new Material[0]; }
        public Material[] materials { get => m_Materials; set => m_Materials = value ?? new Material[0]; }
        /// <summary>
        /// Bounds here are an empty box at the transform's position, while Unity gives the bounds
        /// of what the renderer draws.
        /// </summary>
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public partial class SpriteRenderer : Renderer
    {
        [SerializeField] Sprite m_Sprite;
        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        public Color color { get; set; } = Color.white;
        public Vector2 size { get; set; }
        public override Bounds bounds
        {
            get
            {
                if (!sprite) return base.bounds;
                Bounds b = sprite.bounds;
                return new Bounds(transform.TransformPoint(b.center), Vector3.Scale(b.size, transform.lossyScale));
            }
        }
    }

    public partial class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
    }

    public partial class MeshRenderer : Renderer
    {
    }

    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

    public partial class Camera : Behaviour
    {
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));
        public static Camera current { get; private set; }
        public static void SetupCurrent(Camera cur) { current = cur; }
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public Color backgroundColor { get; set; }
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;
        public float aspect => (float)pixelWidth / pixelHeight;
    }

    public partial class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    /// <summary>Plays nothing: keeps the clip and settings, and counts as playing until stopped.</summary>
    public partial class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }
        public float time { get; set; }
        public void Play() { isPlaying = clip; time = 0f; }
        /// <summary>
        /// The delay is ignored, so the clip counts as playing at once, while Unity starts it only
        /// after the delay.
        /// </summary>
        public void Play(ulong delay) => Play();
        /// <summary>
        /// PlayOneShot does nothing here and leaves isPlaying unchanged, while Unity plays the
        /// clip.
        /// </summary>
        public void PlayOneShot(AudioClip c) { }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
    }
}
