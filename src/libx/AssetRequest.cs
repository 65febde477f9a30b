using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using Object = UnityEngine.Object;

namespace libx {
    /// <summary>
    /// A load of an asset or a bundle, shared by all who ask for the same path and counted by reference:
    /// each load retains it, Assets.UnloadAsset releases it, and Assets unloads it once unused. It can be
    /// yielded from a coroutine and awaited; completed is called once, on a frame after the load began and
    /// the request is done, then cleared.
    /// </summary>
    public class AssetRequest : IEnumerator {
        public Type assetType;
        public string url;
        public string error;
        public Object asset;
        public Action<AssetRequest> completed;

        public LoadState loadState { get; protected set; }

        public virtual float progress => isDone ? 1 : 0;

        public bool isDone => loadState == LoadState.Loaded || loadState == LoadState.Error || loadState == LoadState.Unload;

        public int refCount { get; private set; }

        public void Retain() {
            refCount++;
        }

        /// <summary>Never below zero, so releasing twice does not take a later load's reference.</summary>
        public void Release() {
            if (refCount > 0) {
                refCount--;
            }
        }

        public bool IsUnused() {
            return refCount <= 0;
        }

        internal virtual void Load() {
        }

        internal virtual void Unload() {
            asset = null;
            loadState = LoadState.Unload;
        }

        /// <summary>True while still loading.</summary>
        internal virtual bool Update() {
            return false;
        }

        public virtual void LoadImmediate() {
            Load();
        }

        // frame on which the load was asked for; completed fires on a later one
        internal int askedFrame;
        private List<Action> continuations;

        /// <summary>Calls completed and the awaiting code; returns false while it is not yet time.</summary>
        internal bool Dispatch() {
            if (!isDone || Time.frameCount <= askedFrame) {
                return false;
            }

            var callback = completed;
            completed = null;
            try {
                callback?.Invoke(this);
            } catch (Exception e) {
                Debug.LogException(e);
            }

            var list = continuations;
            continuations = null;
            if (list != null) {
                foreach (var c in list) {
                    c();
                }
            }

            return true;
        }

        public Awaiter GetAwaiter() {
            return new Awaiter(this);
        }

        public class Awaiter : INotifyCompletion {
            private readonly AssetRequest request;

            internal Awaiter(AssetRequest request) {
                this.request = request;
            }

            public bool IsCompleted => request.isDone;

            public void OnCompleted(Action continuation) {
                if (request.continuations == null) {
                    request.continuations = new List<Action>();
                }

                request.continuations.Add(continuation);
                Assets.Dispatch(request);
            }

            public void GetResult() {
            }
        }

        // IEnumerator: a coroutine that yields the request waits until it is done.
        object IEnumerator.Current => null;

        bool IEnumerator.MoveNext() {
            return !isDone;
        }

        void IEnumerator.Reset() {
        }
    }

    /// <summary>
    /// An asset from its bundle, loaded at once: the bundle and its dependencies are opened first.
    /// </summary>
    public class BundleAssetRequest : AssetRequest {
        protected readonly string assetBundleName;
        protected BundleRequest bundle;
        protected readonly List<BundleRequest> children = new List<BundleRequest>();

        public BundleAssetRequest(string bundleName) {
            assetBundleName = bundleName;
        }

        internal override void Load() {
            if (!OpenBundles(false)) {
                return;
            }

            if (!bundle.isDone) {
                bundle.LoadImmediate();
            }

            TakeAsset(bundle.LoadAsset(url, assetType));
        }

        protected bool OpenBundles(bool async) {
            if (string.IsNullOrEmpty(assetBundleName)) {
                error = "asset is not in any bundle: " + url;
                loadState = LoadState.Error;
                return false;
            }

            bundle = Assets.LoadBundle(assetBundleName, async);
            var info = Assets.GetBundleInfo(assetBundleName);
            if (info != null && info.deps != null) {
                foreach (var dep in info.deps) {
                    children.Add(Assets.LoadBundle(dep, async));
                }
            }

            loadState = LoadState.Loading;
            return true;
        }

        protected void TakeAsset(Object loaded) {
            if (bundle.error != null) {
                error = bundle.error;
                loadState = LoadState.Error;
                return;
            }

            asset = loaded;
            loadState = LoadState.Loaded;
            if (asset == null) {
                error = "asset not found in bundle: " + url;
                loadState = LoadState.Error;
            }
        }

        internal override void Unload() {
            if (bundle != null) {
                Assets.UnloadAsset(bundle);
                bundle = null;
            }

            foreach (var child in children) {
                Assets.UnloadAsset(child);
            }

            children.Clear();
            base.Unload();
        }
    }

    /// <summary>
    /// An asset from its bundle over frames: the bundles open asynchronously, then the asset is read.
    /// </summary>
    public class BundleAssetAsyncRequest : BundleAssetRequest {
        private AssetBundleRequest request;

        public BundleAssetAsyncRequest(string bundleName) : base(bundleName) {
        }

        public override float progress {
            get {
                if (isDone) {
                    return 1;
                }

                if (bundle == null) {
                    return 0;
                }

                return request == null ? bundle.progress * 0.5f : 0.5f + request.progress * 0.5f;
            }
        }

        internal override void Load() {
            OpenBundles(true);
        }

        internal override bool Update() {
            if (loadState != LoadState.Loading) {
                return false;
            }

            if (!bundle.isDone || children.Exists(c => !c.isDone)) {
                return true;
            }

            if (request == null) {
                if (bundle.error != null) {
                    TakeAsset(null);
                    return false;
                }

                request = bundle.LoadAssetAsync(url, assetType);
                return true;
            }

            if (!request.isDone) {
                return true;
            }

            TakeAsset(request.asset);
            request = null;
            return false;
        }

        public override void LoadImmediate() {
            if (loadState == LoadState.Init) {
                Load();
            }

            if (loadState != LoadState.Loading) {
                return;
            }

            if (!bundle.isDone) {
                bundle.LoadImmediate();
            }

            foreach (var child in children) {
                if (!child.isDone) {
                    child.LoadImmediate();
                }
            }

            TakeAsset(request != null ? request.asset : bundle.LoadAsset(url, assetType));
            request = null;
        }
    }

    /// <summary>
    /// Development mode: the asset straight from its file in the data folder (the editor's way), no bundle.
    /// </summary>
    public class LocalAssetRequest : AssetRequest {
        internal override void Load() {
            asset = UnityEditor.AssetDatabase.LoadAssetAtPath(url, assetType);
            loadState = LoadState.Loaded;
            if (asset == null) {
                error = "asset not found: " + url;
                loadState = LoadState.Error;
            }
        }
    }
}
