/*
 * Loads an asset bundle from a URL through an ABStream, either in one call (BundleRequest) or over
 * several frames (BundleAsyncRequest). The result goes into the inherited loadState and error.
 * Both paths keep the stream open in abstream while the bundle is loaded. Unload disposes the
 * stream and unloads the bundle together with the objects loaded from it. The async variant runs
 * as Load followed by repeated Update calls, or as LoadImmediate to finish at once.
 */
using System.IO;
using UnityEngine;

namespace libx {
    /// <summary>
    /// 资源 Bundle 请求
    /// </summary>
    public class BundleRequest : AssetRequest {
        public string bundleName = "";
        /// <summary>
        /// Kept for the bundle's whole lifetime, because Unity reads a bundle loaded from a stream
        /// on demand and needs that stream until the bundle is unloaded.
        /// </summary>
        protected Stream abstream;

        public AssetBundle assetBundle { get; protected set; }

        internal override void Load() {
            try {
                abstream = new ABStream(url);
                assetBundle = AssetBundle.LoadFromStream(abstream);
                loadState = LoadState.Loaded;

                // A null bundle throws into the catch below, so the Loaded state set just above
                // ends as Error.
                if (assetBundle == null) {
                    throw new System.Exception("asset bundle is nil!");
                }
            }
            catch {
                loadState = LoadState.Error;
                error = $"BundleRequest load bundle:{url} failed!";
            }
        }

        internal override void Unload() {
            loadState = LoadState.Unload;

            try {
                abstream?.Dispose();
            }
            catch {
                // ignored
            }

            abstream = null;
            // Passing true also destroys every object already loaded from this bundle, so objects
            // returned by LoadAsset stop being usable.
            assetBundle?.Unload(true);
            assetBundle = null;
        }

        /// <summary>
        /// 加载bundle中的资源
        /// </summary>
        public Object LoadAsset(string url, System.Type type) {
            return assetBundle?.LoadAsset(url, type);
        }

        /// <summary>
        /// 加载bundle中的资源(异步)
        /// </summary>
        public AssetBundleRequest LoadAssetAsync(string url, System.Type type) {
            return assetBundle?.LoadAssetAsync(url, type);
        }

        /// <summary>
        /// 加载bundle中所有的资源(异步)
        /// </summary>
        public AssetBundleRequest LoadAllAssetsAsync() {
            return assetBundle.LoadAllAssetsAsync();
        }
    }

    public class BundleAsyncRequest : BundleRequest {
        private AssetBundleCreateRequest _request;

        /// <summary>
        /// Error and Loaded both fall to the default branch and report 1, so a finished request
        /// reads as complete whether it failed or not.
        /// </summary>
        public override float progress {
            get {
                switch (loadState) {
                    case LoadState.Init: {
                        return 0;
                    }
                    case LoadState.Loading: {
                        if (_request == null) {
                            return 0;
                        }

                        return _request.progress;
                    }
                    default: {
                        return 1.0f;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true while the bundle is still pending and on the frame it finishes. Any state
        /// other than Loading returns false.
        /// </summary>
        internal override bool Update() {
            switch (loadState) {
                case LoadState.Loading: {
                    if (_request != null && _request.isDone) {
                        LoadBundle();
                        _request = null;
                        return true;
                    }

                    break;
                }
                default: {
                    return false;
                }
            }

            return true;
        }

        internal override void Load() {
            // The Init guard keeps a second call from opening another stream or starting a second
            // request.
            if (loadState == LoadState.Init) {
                try {
                    abstream = new ABStream(url);
                    _request = AssetBundle.LoadFromStreamAsync(abstream);
                    loadState = LoadState.Loading;

                    if (_request == null) {
                        throw new System.Exception("asset bundle is nil!");
                    }
                }
                catch {
                    loadState = LoadState.Error;
                    error = $"BundleRequestAsync load bundle:{url} failed!";
                }
            }
        }

        internal override void Unload() {
            _request = null;
            base.Unload();
        }

        /// <summary>
        /// Reading assetBundle from an unfinished create request makes Unity finish the load
        /// synchronously, so this call blocks until the bundle is ready. If Load failed, _request
        /// is null, LoadBundle does nothing and the state stays Error.
        /// </summary>
        public override void LoadImmediate() {
            Load();
            LoadBundle();
        }

        private void LoadBundle() {
            if (_request != null) {
                assetBundle = _request.assetBundle;
                loadState = LoadState.Loaded;

                if (assetBundle == null) {
                    loadState = LoadState.Error;
                    error = $"BundleRequestAsync LoadImmediate load bundle:{url} failed!";
                }
            }
        }
    }
}
