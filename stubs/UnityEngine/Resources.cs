// Stand-in for UnityEngine.Resources and for the asset files behind it (Unity is not on this machine;
// README, "Stand-ins"). Resources.Load reads <data folder>/Resources/<path>.<any extension>; StandInAssets
// turns a file into an asset of the asked type: a TextAsset, a blank placeholder for art and sound, a
// ScriptableObject from JSON, or a GameObject from a prefab description (.prefab, JSON:
// {"name","active","layer","tag","position","rotation" (euler),"scale","components":[{"type","fields"}],"children"}).
// A field value {"ref":"child/path","type":"Component type"} refers to an object of the same prefab;
// {"asset":"Resources path"} loads another asset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static partial class Resources
    {
        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path, Type systemTypeInstance)
        {
            string file = Find(path);
            // Each call reads the file again and builds a new object, whereas Unity returns the
            // same loaded object for repeated loads of one path. A missing file gives null, as it
            // does in Unity.
            return file is null ? null : StandInAssets.Create(path, File.ReadAllBytes(file), Path.GetExtension(file), systemTypeInstance);
        }
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(Engine.DataPath, "Resources", path);
            if (!Directory.Exists(dir)) return new T[0];
            return Directory.GetFiles(dir).Where(f => !f.EndsWith(".meta"))
                .Select(f => StandInAssets.Create(Path.Combine(path, Path.GetFileNameWithoutExtension(f)), File.ReadAllBytes(f), Path.GetExtension(f), typeof(T)))
                .OfType<T>().ToArray();
        }
        /// <summary>
        /// The body is empty, so nothing is freed, whereas Unity unloads the asset's memory here.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }
        public static AsyncOperation UnloadUnusedAssets()
        {
            // Returns an operation that is already done and frees nothing, whereas Unity unloads
            // unused assets in the background.
            var op = new AsyncOperation();
            op.SetDone();
            return op;
        }

        static string Find(string path)
        {
            string dir = Path.Combine(Engine.DataPath, "Resources", Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            string name = Path.GetFileName(path);
            return Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name && !f.EndsWith(".meta"))
                ?? (File.Exists(Path.Combine(dir, name)) ? Path.Combine(dir, name) : null);
        }
    }

    public static partial class StandInAssets
    {
        static readonly string[] s_Images = { ".png", ".jpg", ".jpeg", ".tga", ".psd", ".bmp", ".gif" };
        static readonly string[] s_Sounds = { ".mp3", ".wav", ".ogg", ".aif" };

        /// <summary>Makes the asset of the given type from a file's bytes; ext is the file's extension.</summary>
        public static Object Create(string assetPath, byte[] data, string ext, Type type)
        {
            ext = (ext ?? "").ToLowerInvariant();
            string name = Path.GetFileNameWithoutExtension(assetPath);
            type ??= typeof(Object);
            Object asset;
            if (typeof(Component).IsAssignableFrom(type))
                return (LoadPrefab(data, name) as GameObject)?.GetComponent(type);
            if (type == typeof(GameObject) || (type == typeof(Object) && ext == ".prefab")) asset = LoadPrefab(data, name);
            else if (typeof(Sprite).IsAssignableFrom(type))
                asset = Sprite.Create(Blank(name), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
            else if (typeof(Texture).IsAssignableFrom(type) || (type == typeof(Object) && s_Images.Contains(ext))) asset = Blank(name);
            else if (typeof(AudioClip).IsAssignableFrom(type) || (type == typeof(Object) && s_Sounds.Contains(ext))) asset = new AudioClip();
            else if (typeof(Material).IsAssignableFrom(type) || (type == typeof(Object) && ext == ".mat")) asset = new Material(Shader.Find("Standard"));
            else if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                var so = ScriptableObject.CreateInstance(type);
                JsonUtility.FromJsonOverwrite(System.Text.Encoding.UTF8.GetString(data), so);
                asset = so;
            }
            else if (type.IsAssignableFrom(typeof(TextAsset))) asset = new TextAsset(data);
            else return null;
            if (asset) asset.name = name;
            return asset;
        }

        /// <summary>
        /// Every texture and sprite asset is this 4 by 4 blank whatever the file holds, whereas
        /// Unity gives the imported image.
        /// </summary>
        static Texture2D Blank(string name) => new Texture2D(4, 4) { name = name };

        /// <summary>A prefab asset: a GameObject tree outside the scene, inactive for the lifecycle until cloned.</summary>
        static Object LoadPrefab(byte[] data, string name)
        {
            using var doc = JsonDocument.Parse(data);
            var pending = new List<Action>();
            GameObject root = Build(doc.RootElement, null, pending, null);
            pending.ForEach(a => a());
            if (string.IsNullOrEmpty(root.name)) root.name = name;
            return root;
        }

        static readonly JsonElement s_NoFields = JsonDocument.Parse("{}").RootElement;

        static GameObject Build(JsonElement e, Transform parent, List<Action> pending, GameObject root)
        {
            string n = e.TryGetProperty("name", out var nv) ? nv.GetString() : "GameObject";
            var comps = e.TryGetProperty("components", out var cv) ? cv.EnumerateArray().ToList() : new List<JsonElement>();
            bool rect = comps.Any(c => c.GetProperty("type").GetString() == "RectTransform");
            var go = new GameObject(n, false, rect ? new[] { typeof(RectTransform) } : new Type[0]);
            root ??= go;
            if (parent is not null) go.transform.SetParent(parent, false);
            if (e.TryGetProperty("active", out var av)) go.m_ActiveSelf = av.GetBoolean();
            if (e.TryGetProperty("layer", out var lv)) go.layer = lv.GetInt32();
            if (e.TryGetProperty("tag", out var tv)) go.tag = tv.GetString();
            if (e.TryGetProperty("position", out var pv)) go.transform.localPosition = (Vector3)JsonUtility.ReadValue(pv, typeof(Vector3), null);
            if (e.TryGetProperty("rotation", out var rv)) go.transform.localEulerAngles = (Vector3)JsonUtility.ReadValue(rv, typeof(Vector3), null);
            if (e.TryGetProperty("scale", out var sv)) go.transform.localScale = (Vector3)JsonUtility.ReadValue(sv, typeof(Vector3), null);
            foreach (var c in comps)
            {
                Type t = FindType(c.GetProperty("type").GetString());
                Component comp = t == typeof(RectTransform) || t == typeof(Transform) ? go.transform : go.AddComponent(t);
                var r = root;
                JsonElement fields = c.TryGetProperty("fields", out var fv) ? fv.Clone() : s_NoFields;
                pending.Add(() => JsonUtility.Populate(fields, comp, (x, ft) => Resolve(x, ft, r)));
                if (comp is Transform tr && fields.TryGetProperty("sizeDelta", out var sd) && tr is RectTransform rt)
                    rt.sizeDelta = (Vector2)JsonUtility.ReadValue(sd, typeof(Vector2), null);
            }
            if (e.TryGetProperty("children", out var ch))
                foreach (var child in ch.EnumerateArray()) Build(child, go.transform, pending, root);
            return go;
        }

        static Object Resolve(JsonElement e, Type fieldType, GameObject root)
        {
            if (e.ValueKind != JsonValueKind.Object) return null;
            if (e.TryGetProperty("asset", out var a)) return Resources.Load(a.GetString(), fieldType);
            if (!e.TryGetProperty("ref", out var r)) return null;
            Transform t = r.GetString().Length == 0 ? root.transform : root.transform.Find(r.GetString());
            if (t is null) return null;
            if (fieldType == typeof(GameObject)) return t.gameObject;
            Type ct = e.TryGetProperty("type", out var tn) ? FindType(tn.GetString()) : fieldType;
            return t.gameObject.GetComponent(ct);
        }

        /// <summary>A type by full name, or by short name in UnityEngine's namespaces, in any loaded assembly.</summary>
        public static Type FindType(string name)
        {
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = asm.GetType(name) ?? asm.GetType("UnityEngine." + name) ?? asm.GetType("UnityEngine.UI." + name);
                if (t is not null) return t;
            }
            throw new TypeLoadException("No type named " + name);
        }
    }
}
