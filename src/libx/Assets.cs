using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Object = UnityEngine.Object;

namespace libx {
    /// <summary>
    /// The asset API: the active version (the downloaded one, else the package's), bundles by name, assets by
    /// path, shared requests counted by reference, and a hidden object that drives the loads each frame,
    /// calls completed and unloads what is no longer used. It initialises itself on first use; VerifyAsset
    /// initialises it again after an update.
    /// </summary>
    public static class Assets {
        /// <summary>
        /// Development mode loads assets straight from the data folder's files and skips the update.
        /// </summary>
        public static bool development;

        public static VerifyBy verifyBy = VerifyBy.CRC;

        /// <summary>Packaged bundles (StreamingAssets), ending with "/".</summary>
        public static string basePath { get; private set; }

        /// <summary>Downloaded bundles and the saved version file: persistentDataPath/version/.</summary>
        public static string updatePath { get; private set; }

        /// <summary>The active version number; null when no version could be read.</summary>
        public static System.Version Version { get; private set; }

        private static Version activeVersion;
        private static readonly Dictionary<string, BundleRef> bundleInfos = new Dictionary<string, BundleRef>(StringComparer.OrdinalIgnoreCase);
        private static readonly Dictionary<string, string> assetToBundle = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private static readonly Dictionary<string, AssetRequest> assets = new Dictionary<string, AssetRequest>(StringComparer.OrdinalIgnoreCase);
        private static readonly Dictionary<string, BundleRequest> bundles = new Dictionary<string, BundleRequest>(StringComparer.OrdinalIgnoreCase);
        private static readonly List<AssetRequest> loading = new List<AssetRequest>();
        private static readonly List<AssetRequest> dispatching = new List<AssetRequest>();
        private static bool initialized;
        private static Updater updater;

        public static void Initialize() {
            EnsureUpdater();
            basePath = Application.streamingAssetsPath + "/";
            updatePath = Application.persistentDataPath + "/" + Application.version + "/";
            Directory.CreateDirectory(updatePath);

            activeVersion = null;
            if (!development) {
                activeVersion = libx.Version.LoadUpdateVersion();
                if (activeVersion == null) {
                    try {
                        activeVersion = libx.Version.LoadPackageVersion();
                    } catch (Exception e) {
                        Debug.LogError("[Assets] no package version (Resources/Version): " + e.Message);
                    }
                }
            }

            bundleInfos.Clear();
            assetToBundle.Clear();
            Version = null;
            if (activeVersion != null) {
                System.Version.TryParse(activeVersion.version, out var v);
                Version = v;
                foreach (var bundle in activeVersion.bundles) {
                    bundleInfos[bundle.name] = bundle;
                    if (bundle.assets != null) {
                        foreach (var asset in bundle.assets) {
                            assetToBundle[asset] = bundle.name;
                        }
                    }
                }
            }

            initialized = true;
            Debug.LogFormat("[Assets] Initialize version:{0} bundles:{1} development:{2}", Version, bundleInfos.Count, development);
        }

        public static List<BundleRef> GetBundles() {
            EnsureInitialized();
            return activeVersion != null ? new List<BundleRef>(activeVersion.bundles) : new List<BundleRef>();
        }

        public static BundleRef GetBundleInfo(string bundleName) {
            EnsureInitialized();
            return bundleName != null && bundleInfos.TryGetValue(bundleName, out var info) ? info : null;
        }

        /// <summary>Bundles are stored under their hash: the downloaded copy if there is one, else the packaged one.</summary>
        public static string GetDataPath(string bundleName) {
            var info = GetBundleInfo(bundleName);
            var file = info != null ? info.hash : bundleName;
            var downloaded = updatePath + file;
            return File.Exists(downloaded) ? downloaded : basePath + file;
        }

        /// <summary>A project path "Assets/..." in the data folder (development mode).</summary>
        internal static string GetLocalFile(string path) {
            const string root = "Assets/";
            if (path.StartsWith(root, StringComparison.OrdinalIgnoreCase)) {
                path = path.Substring(root.Length);
            }

            return Path.Combine(Application.dataPath, path);
        }

        /// <summary>
        /// Opens a bundle by a path: the name of a bundle of the active version, or the path of an asset in
        /// it, else (or in development mode) the file at that project path. Returned even when it failed.
        /// </summary>
        public static BundleRequest LoadBundleByFile(string path, bool async) {
            EnsureInitialized();
            string name = null;
            if (!development) {
                if (bundleInfos.ContainsKey(path)) {
                    name = path;
                } else {
                    assetToBundle.TryGetValue(path, out name);
                }
            }

            var file = name != null ? GetDataPath(name) : GetLocalFile(path);
            return LoadBundleAt(file, name ?? path, async);
        }

        internal static BundleRequest LoadBundle(string bundleName, bool async) {
            return LoadBundleAt(GetDataPath(bundleName), bundleName, async);
        }

        private static BundleRequest LoadBundleAt(string file, string bundleName, bool async) {
            if (bundles.TryGetValue(file, out var request)) {
                request.Retain();
                if (!async && !request.isDone) {
                    request.LoadImmediate();
                }

                return request;
            }

            request = async ? new BundleAsyncRequest() : new BundleRequest();
            request.url = file;
            request.bundleName = bundleName;
            request.Retain();
            bundles.Add(file, request);
            request.Load();
            if (async) {
                loading.Add(request);
            }

            return request;
        }

        public static AssetRequest LoadAsset(string path, Type type) {
            return LoadAsset(path, type, false);
        }

        public static AssetRequest LoadAssetAsync(string path, Type type) {
            return LoadAsset(path, type, true);
        }

        private static AssetRequest LoadAsset(string path, Type type, bool async) {
            EnsureInitialized();
            if (!assets.TryGetValue(path, out var request)) {
                if (development) {
                    request = new LocalAssetRequest();
                } else {
                    assetToBundle.TryGetValue(path, out var bundleName);
                    request = async ? new BundleAssetAsyncRequest(bundleName) : new BundleAssetRequest(bundleName);
                }

                request.url = path;
                request.assetType = type;
                assets.Add(path, request);
                request.Load();
                if (async) {
                    loading.Add(request);
                }
            } else if (!async && !request.isDone) {
                request.LoadImmediate();
            }

            request.Retain();
            request.askedFrame = Time.frameCount;
            Dispatch(request);
            return request;
        }

        /// <summary>Releases a request; null and repeated calls do nothing. The unload itself follows on the next frame.</summary>
        public static void UnloadAsset(AssetRequest request) {
            request?.Release();
        }

        /// <summary>Queues the request's completed callback and awaiting code for the frame loop.</summary>
        internal static void Dispatch(AssetRequest request) {
            EnsureUpdater();
            if (!dispatching.Contains(request)) {
                dispatching.Add(request);
            }
        }

        /// <summary>Once a frame: advance the loads, call back who waits, then unload the unused.</summary>
        private static void Update() {
            for (var i = 0; i < loading.Count;) {
                if (loading[i].Update()) {
                    i++;
                } else {
                    loading.RemoveAt(i);
                }
            }

            foreach (var request in dispatching.ToArray()) {
                if (request.Dispatch()) {
                    dispatching.Remove(request);
                }
            }

            UnloadUnused();
        }

        private static void UnloadUnused() {
            foreach (var pair in new List<KeyValuePair<string, AssetRequest>>(assets)) {
                var request = pair.Value;
                if (request.IsUnused() && request.isDone && !dispatching.Contains(request)) {
                    assets.Remove(pair.Key);
                    request.Unload();
                }
            }

            foreach (var pair in new List<KeyValuePair<string, BundleRequest>>(bundles)) {
                var request = pair.Value;
                if (request.IsUnused() && request.isDone && !dispatching.Contains(request)) {
                    bundles.Remove(pair.Key);
                    request.Unload();
                }
            }
        }

        private static void EnsureInitialized() {
            EnsureUpdater();
            if (!initialized) {
                Initialize();
            }
        }

        private static void EnsureUpdater() {
            if (updater == null) {
                var go = new GameObject("Assets");
                Object.DontDestroyOnLoad(go);
                updater = go.AddComponent<Updater>();
            }
        }

        /// <summary>The hidden object whose Update drives the requests.</summary>
        private class Updater : MonoBehaviour {
            private void Update() {
                Assets.Update();
            }
        }
    }
}
