using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;

namespace libx {
    public enum VERIFYSTATE {
        VerifyNone, //列表初始化
        GetRemoteVersion, //获取远程版本
        Verify, //资源完整检查
        ReLoadAssets, //重新加载资源
        ReadyToUpdate, //准备更新
        VerError, //资源错误
        UpdateProcess, //更新进度
        UpdateFailed, //更新失败
        ExpandRes, //展开资源
        NewPackage, //新包
        Error, //初始化失败
        Complete //初始化完成
    }

    /// <summary>
    /// 这个类用于校验整体文件然后提供更新
    /// </summary>
    public class VerifyAsset : MonoBehaviour {
        public const int FrameCheckCount = 1;
        public VerifyBy verifyBy = VerifyBy.CRC;
        public string Error { get; protected set; }
        public long LastDownloaded { get; protected set; }
        public long HasDownloaded { get; protected set; }
        public long TotalDownloadSize { get; protected set; }
        private VERIFYSTATE _state;
        public Action<VERIFYSTATE> onStateChanged;
        public Action<long, long, float> onUpdateProgress;
        public Action<int, int> onVerProgress;
        public Action<int, int> onExpandResources;
        private List<BundleRef> checkList = new List<BundleRef>(); // 校验文件的列表
        private List<BundleRef> failedList = new List<BundleRef>(); // 校验失败文件列表
        private List<DownloadUnit> mUpdateList = new List<DownloadUnit>(); // 实际下载文件列表
        private List<DownloadUnit> mUpdateFailedList = new List<DownloadUnit>(); // 实际下载失败文件列表
        private int checkIdx;
        private RemoteItem remoteItem;
        private Version curVersion;
        private bool bReview;

        // 下载速度
        private float _startTime;
        private float _lastTime;
        private float sampleTime = 0.5f;
        private float speed;

        // 初始化功能
        public void Initialize(RemoteItem item, bool _review) {
            // 前期选取游戏校验的标准
            Assets.Initialize();
            Assets.verifyBy = this.verifyBy;
            bReview = _review;
            this.remoteItem = item;

            if (Assets.development) {
                _dispatchEvent(VERIFYSTATE.Complete);
                return;
            }

            LoadOnRuntime();
        }

        void LoadOnRuntime() {
            if (Version.NeedExpandResources()) {
                StartCoroutine(ExpandResources());
            } else {
                var v = Assets.Version;
                if (v != null && System.Version.TryParse(remoteItem.ver, out var targetVersion)) {
                    if (targetVersion.Minor > v.Minor) {
                        _dispatchEvent(VERIFYSTATE.NewPackage);
                    } else {
                        checkList = Assets.GetBundles(); // 获取资源文件包
                        _dispatchEvent(VERIFYSTATE.Verify); // 校验本地文件
                    }
                } else {
                    Debug.LogError("[XAsset Initialize] Version Info is Null =>Failed!");
                    _dispatchEvent(VERIFYSTATE.Error, "[XAsset Initialize] Version Info is Null =>Failed!");
                }
            }
        }

        private void _dispatchEvent(VERIFYSTATE state, string info = "") {
            if (_state != state) {
                _state = state;
                Error = info;
                onStateChanged?.Invoke(_state);
            }
        }

        void Update() {
            switch (_state) {
                case VERIFYSTATE.Verify: {
                    _VerifyFiles();

                    if (checkIdx >= checkList.Count) {
                        StartCoroutine(_GetRemote());
                    }

                    break;
                }
                case VERIFYSTATE.ReLoadAssets: {
                    _VerifyFiles();
                    if (checkIdx >= checkList.Count) {
                        _dispatchEvent(VERIFYSTATE.Complete);
                    }

                    break;
                }
                case VERIFYSTATE.UpdateProcess:
                    long downSize = 0;
                    for (var i = 0; i < mUpdateList.Count;) {
                        var handle = mUpdateList[i];
                        if (handle.IsDone()) {
                            if (handle.GetError() != null || !handle.CheckFile()) {
                                mUpdateFailedList.Add(handle);
                            }

                            handle.Destory();
                            mUpdateList.RemoveAt(i);
                            HasDownloaded += handle.assetSize;
                        } else {
                            downSize += handle.DownloadedSize();
                            i++;
                        }
                    }

                    UpdateSpeed(downSize + HasDownloaded);
                    if (mUpdateList.Count == 0) {
                        if (mUpdateFailedList.Count > 0) {
                            _dispatchEvent(VERIFYSTATE.UpdateFailed);
                        } else {
                            CompleteUpdate();
                            checkIdx = 0;
                            checkList = Assets.GetBundles();
                            _dispatchEvent(VERIFYSTATE.ReLoadAssets);
                        }
                    }

                    break;
            }
        }

        // 检查文件大小与Crc
        private bool CheckFile(string path, int len, string _crc) {
            using (FileStream fs = File.OpenRead(path)) {
                if (fs.Length != len) {
                    return false;
                }

                if (verifyBy == VerifyBy.CRC) {
                    var crc = Utility.GetCRC32Hash(fs);
                    return crc.Equals(_crc, StringComparison.OrdinalIgnoreCase);
                }
                
                return true;
            }
        }

        // 校验本地数据目录下的文件，把不一致的文件加到失败表中
        private void _VerifyFiles() {
            for (var i = 0; i < FrameCheckCount; i++) {
                if (checkIdx < checkList.Count) {
                    BundleRef f = checkList[checkIdx];
                    checkIdx++;
                    var path = Assets.GetDataPath(f.name);
                    if (!File.Exists(path) || !CheckFile(path, f.len, f.crc)) {
                        failedList.Add(f);
                    }

                    try {
                        onVerProgress?.Invoke(checkIdx, checkList.Count);
                    }
                    catch {
                        // ignored
                    }
                }
            }
        }

        // 获取远程更新,有失败的文件，但是没有远程版本更新，也算初始化失败
        IEnumerator _GetRemote() {
            if (bReview) {
                _dispatchEvent(VERIFYSTATE.Complete);
                yield return null;
            } else {
                Debug.LogWarning($"[XAsset Initializer] 校验文件失败:{failedList.Count}");
                if (failedList.Count == 0 && !Version.NeedUpdate(remoteItem.ver)) {
                    _dispatchEvent(VERIFYSTATE.Complete);
                    yield break;
                }

                _dispatchEvent(VERIFYSTATE.GetRemoteVersion);
                var _baseUrl = string.Format("{0}/{1}", remoteItem.resUrl, Utility.GetCurrentPlatform());
                var _versionUrl = string.Format("{0}/{1}?{2}", _baseUrl, remoteItem.ver + Version.Extension,
                    DateTimeEx.Since1970Seconds());
                 
                Debug.LogWarning("get remote version:" + _versionUrl);
                var req = UnityWebRequest.Get(_versionUrl);
                yield return req.SendWebRequest();

#if UNITY_2020_1_OR_NEWER
                if (req.isDone && req.result == UnityWebRequest.Result.Success) {
#else
                if (req.isDone && !req.isNetworkError && !req.isHttpError) {
#endif
                    Dictionary<string, BundleRef> neededUpdateBundle = new Dictionary<string, BundleRef>();
                    curVersion = Version.GetData(req.downloadHandler.data);
                    // 获取需要更新的文件 放到列表中
                    TotalDownloadSize = 0;
                    if (curVersion != null) {
                        foreach (var item in curVersion.bundles) {
                            //获取本地版本对应到大版本
                            var localBundle = Assets.GetBundleInfo(item.name);
                            if (localBundle == null || !localBundle.hash.Equals(item.hash, StringComparison.OrdinalIgnoreCase)) {
                                if (!neededUpdateBundle.ContainsKey(item.name)) {
                                    neededUpdateBundle.Add(item.name, item);
                                }
                            }
                        }

                        // 把校验的错误文件也加入进去
                        foreach (var item in failedList) {
                            if (!neededUpdateBundle.ContainsKey(item.name)) {
                                neededUpdateBundle.Add(item.name, item);
                            }
                        }

                        foreach (var handler in neededUpdateBundle) {
                            var du = new DownloadUnit(_baseUrl + "/" + handler.Value.hash, handler.Value.hash,
                                handler.Value.crc,
                                handler.Value.len);
                            TotalDownloadSize += handler.Value.len;
                            mUpdateList.Add(du);
                        }

                        if (mUpdateList.Count > 0) {
                            _dispatchEvent(VERIFYSTATE.ReadyToUpdate);
                        } else {
                            CompleteUpdate();
                            _dispatchEvent(VERIFYSTATE.Complete);
                        }
                    } else {
                        _dispatchEvent(VERIFYSTATE.Error, "[Asset] 解析远程资源版本错误！" + req.error);
                    }
                } else {
                    // 如果没有网络可能也没有影响
                    _dispatchEvent(VERIFYSTATE.Error, "[Asset] 无法获取到版本信息！" + req.error);
                }
            }
        }

        /// <summary>
        /// 开始更新资源
        /// </summary>
        public bool StartUpdate() {
            if (_state == VERIFYSTATE.ReadyToUpdate || _state == VERIFYSTATE.UpdateFailed) {
                _startTime = Time.realtimeSinceStartup;
                LastDownloaded = 0;
                HasDownloaded = 0;
                for (int i = 0, size = mUpdateList.Count; i < size; i++) {
                    var handle = mUpdateList[i];
                    handle.Reset();
                    handle.BeganDownload();
                }

                _dispatchEvent(VERIFYSTATE.UpdateProcess);
                return true;
            }

            return false;
        }
        
        public int GetFailedCount() {
            return mUpdateFailedList.Count;
        }

        void UpdateSpeed(long downloaded) {
            var dTime = Time.realtimeSinceStartup - _startTime;
            if (dTime - _lastTime >= sampleTime) {
                var dSecond = dTime - _lastTime;
                var dBytes = downloaded - LastDownloaded;
                speed = dBytes <= 0 ? 0 : dBytes / dSecond;
                _lastTime = dTime;
                LastDownloaded = downloaded;
            }

            onDownloaderUpdate(downloaded, TotalDownloadSize, speed);
        }

        // 重新下载更新资源
        public bool RetryUpdate() {
            // 文件更新失败
            if (_state == VERIFYSTATE.UpdateFailed) {
                mUpdateList.Clear();
                TotalDownloadSize = 0;
                for (int i = 0, size = mUpdateFailedList.Count; i < size; i++) {
                    DownloadUnit download = mUpdateFailedList[i];
                    this.mUpdateList.Add(download);
                    TotalDownloadSize += download.assetSize;
                }
                mUpdateFailedList.Clear();

                return StartUpdate();
            }

            return false;
        }

        // 更新进度
        void onDownloaderUpdate(long downloaded, long total, float speed) {
            onUpdateProgress?.Invoke(downloaded, total, speed);
        }

        // 更新完成，存储版本号并重新初始化
        public void CompleteUpdate() {
            Version.SaveVersion(this.curVersion, null);
            Assets.Initialize();
        }

        /// <summary>
        /// 展开 Android 资源，安装
        /// </summary>
        IEnumerator ExpandResources() {
            _dispatchEvent(VERIFYSTATE.ExpandRes);
            yield return null;
            var version = Version.LoadPackageVersion();
            yield return ExpandVersionResources(version);
            Version.SaveVersion(version, Assets.updatePath);
            StartUp.Restart();
        }

        private static bool IsInsideFolder(string baseDir, string path) {
            try {
                var root = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir)
                    .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                return Path.GetFullPath(path).StartsWith(root, StringComparison.Ordinal);
            } catch {
                return false;
            }
        }

        public int ExpandTotalCot { get; protected set; }
        public int ExpandCurIdx { get; protected set; }

        private IEnumerator ExpandVersionResources(Version ver) {
            var errorCot = 0;
            ExpandTotalCot = ver.bundles.Count;
            ExpandCurIdx = 0;
            foreach (var file in ver.bundles) {
                onExpandResources?.Invoke(ExpandTotalCot, ExpandCurIdx);
                var target = Path.Combine(Assets.updatePath, file.hash);
                if (!IsInsideFolder(Assets.updatePath, target)) {
                    errorCot++;
                    ExpandCurIdx++;
                    continue;
                }
                var url = string.Format("{0}{1}", Assets.basePath, file.hash);
                var req = UnityWebRequest.Get(url);
                yield return req.SendWebRequest();
#if UNITY_2020_1_OR_NEWER
                if (req.isDone && req.result == UnityWebRequest.Result.Success) {
#else
                if (req.isDone && !req.isNetworkError && !req.isHttpError) {
#endif
                    File.WriteAllBytes(target, req.downloadHandler.data);
                }
                else {
                    errorCot++;
                }

                ExpandCurIdx++;
            }
        }
    }
}
