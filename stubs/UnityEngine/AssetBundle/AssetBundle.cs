// Stand-in for UnityEngine.AssetBundle, AssetBundleCreateRequest and AssetBundleRequest (Unity is not on this
// machine; README, "Stand-ins"). A bundle here is the stand-in's own plain format: a zip archive whose entry
// names are the asset paths ("Assets/LuaBytes/Main.bytes"); stubs/UnityEditor/BundleBuilder.cs makes them.
// LoadAsset turns an entry's bytes into an asset of the asked type through StandInAssets.Create. The async
// loads finish on the next frame (on the spot when no frame loop runs).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    public partial class AssetBundle : Object
    {
        ZipArchive m_Archive;
        Stream m_Stream;
        bool m_OwnsStream;
        readonly Dictionary<string, ZipArchiveEntry> m_Entries = new Dictionary<string, ZipArchiveEntry>(StringComparer.OrdinalIgnoreCase);
        readonly List<Object> m_Loaded = new List<Object>();

        /// <summary>Null when the stream does not hold a bundle, as in Unity.</summary>
        public static AssetBundle LoadFromStream(Stream stream) => Open(stream, false);

        public static AssetBundleCreateRequest LoadFromStreamAsync(Stream stream) => new AssetBundleCreateRequest(LoadFromStream(stream));

        static AssetBundle Open(Stream stream, bool owns)
        {
            try
            {
                var bundle = new AssetBundle { m_Stream = stream, m_OwnsStream = owns };
                bundle.m_Archive = new ZipArchive(stream, ZipArchiveMode.Read, true);
                foreach (var e in bundle.m_Archive.Entries)
                    if (e.FullName.Length > 0 && !e.FullName.EndsWith("/")) bundle.m_Entries[e.FullName] = e;
                return bundle;
            }
            catch (Exception e)
            {
                if (owns) stream.Dispose();
                Debug.LogError("Failed to read data for the AssetBundle: " + e.Message);
                return null;
            }
        }

        /// <summary>The entry of a full asset path, or of a bare asset name (with or without its extension).</summary>
        ZipArchiveEntry Find(string name)
        {
            if (string.IsNullOrEmpty(name) || m_Archive is null) return null;
            if (m_Entries.TryGetValue(name, out var e)) return e;
            return m_Entries.Values.FirstOrDefault(x =>
                string.Equals(Path.GetFileName(x.FullName), name, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(Path.GetFileNameWithoutExtension(x.FullName), name, StringComparison.OrdinalIgnoreCase));
        }

        public Object LoadAsset(string name) => LoadAsset(name, typeof(Object));
        public T LoadAsset<T>(string name) where T : Object => LoadAsset(name, typeof(T)) as T;

        public Object LoadAsset(string name, Type type)
        {
            var entry = Find(name);
            if (entry is null) return null;
            byte[] data;
            lock (m_Archive)
            {
                using (var s = entry.Open())
                using (var ms = new MemoryStream())
                {
                    s.CopyTo(ms);
                    data = ms.ToArray();
                }
            }
            var asset = StandInAssets.Create(entry.FullName, data, Path.GetExtension(entry.FullName), type);
            if (asset) m_Loaded.Add(asset);
            return asset;
        }

        public Object[] LoadAllAssets() => m_Entries.Keys.ToArray().Select(k => LoadAsset(k, typeof(Object))).Where(a => a).ToArray();

        public AssetBundleRequest LoadAssetAsync(string name, Type type) => new AssetBundleRequest(this, () => new[] { LoadAsset(name, type) });
        public AssetBundleRequest LoadAllAssetsAsync() => new AssetBundleRequest(this, LoadAllAssets);

        /// <summary>Closes the archive; with true the assets loaded from it are destroyed as well.</summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
                foreach (var a in m_Loaded) Engine.DestroyNow(a);
            m_Loaded.Clear();
            m_Archive?.Dispose();
            m_Archive = null;
            m_Entries.Clear();
            if (m_OwnsStream) m_Stream?.Dispose();
            m_Stream = null;
            m_Destroyed = true;
        }

        /// <summary>Finishes an operation on the next frame, or at once when no frame loop runs.</summary>
        internal static void FinishNextFrame(Action finish)
        {
            if (Engine.Context is null) finish();
            else Engine.Context.Post(_ => finish(), null);
        }
    }

    public partial class AssetBundleCreateRequest : AsyncOperation
    {
        readonly AssetBundle m_Bundle;
        internal AssetBundleCreateRequest(AssetBundle bundle)
        {
            m_Bundle = bundle;
            AssetBundle.FinishNextFrame(SetDone);
        }
        /// <summary>Reading it before the load is done finishes the load at once, as in Unity.</summary>
        public AssetBundle assetBundle { get { SetDone(); return m_Bundle; } }
    }

    public partial class AssetBundleRequest : AsyncOperation
    {
        readonly Func<Object[]> m_Load;
        Object[] m_Assets;
        internal AssetBundleRequest(AssetBundle bundle, Func<Object[]> load)
        {
            m_Load = load;
            AssetBundle.FinishNextFrame(Finish);
        }
        void Finish()
        {
            if (m_Assets is null) m_Assets = m_Load();
            SetDone();
        }
        public Object asset { get { Finish(); return m_Assets.FirstOrDefault(); } }
    }
}
