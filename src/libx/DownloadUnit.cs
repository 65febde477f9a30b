/*
 * Downloads one file over HTTP into Assets.updatePath under its hash as the file name. It then
 * checks the file's length and, when Assets.verifyBy is CRC, its CRC against the expected values.
 * The caller creates a unit, calls BeganDownload, and polls IsDone and DownloadedSize. It then
 * reads GetError and CheckFile before Destory disposes the request; Reset lets the same unit be
 * started again. Two static helpers format byte counts and speeds for display.
 */
using System.IO;
using UnityEngine;
using UnityEngine.Networking;

namespace libx {
    // ReSharper disable once InconsistentNaming
    public class DownloadUnit {
        private const float BYTES_2_MB = 1f / (1024 * 1024);
        private string saveFilePath;
        private UnityWebRequest webRequest;

        public static string GetDisplaySpeed(float downloadSpeed)
        {
            // BYTES_2_MB is 1/1048576, so 2097152 B/s shows as "2.00MB/s".
            if (downloadSpeed >= 1048576f)
            {
                return string.Format("{0:f2}MB/s", downloadSpeed * BYTES_2_MB);
            }
            if (downloadSpeed >= 1024f)
            {
                return string.Format("{0:f2}KB/s", downloadSpeed / 1024f);
            }
            return string.Format("{0:f2}B/s", downloadSpeed);
        }

        /// <summary>
        /// Uses the same thresholds as GetDisplaySpeed: 1536 gives "1.50KB", 3145728 gives "3.00MB"
        /// and 512 gives "512.00B".
        /// </summary>
        public static string GetDisplaySize(long downloadSize)
        {
            if (downloadSize >= 1048576L)
            {
                return string.Format("{0:f2}MB", downloadSize * BYTES_2_MB);
            }
            if (downloadSize >= 1024L)
            {
                return string.Format("{0:f2}KB", downloadSize / 1024f);
            }
            return string.Format("{0:f2}B", downloadSize);
        }

        public string url { get; protected set; }
        public string hashCode { get; protected set; }
        public int assetSize { get; protected set; }
        public string Error { get; protected set; }
        public string crc { get; protected set; }
        // 最大同时下载数量
        public int maxDownloads = 3;

        public DownloadUnit(string url, string hashcode, string crc, int assetsize) {
            this.url = url;
            hashCode = hashcode;
            this.crc = crc;
            assetSize = assetsize;
            // 下载后保存的文件全路径
            var path = Path.Combine(Assets.updatePath, hashCode);
            // A hash whose path resolves outside the update folder, for example through "..",
            // leaves saveFilePath null and sets Error, and BeganDownload then does nothing.
            if (IsInsideFolder(Assets.updatePath, path)) {
                saveFilePath = path;
            } else {
                Error = string.Format("invalid file name: {0}", hashCode);
            }
        }

        private static bool IsInsideFolder(string baseDir, string path) {
            try {
                // The root gets exactly one trailing separator, so a sibling folder such as
                // "update2" does not count as inside "update".
                var root = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir)
                    .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                return Path.GetFullPath(path).StartsWith(root, System.StringComparison.Ordinal);
            } catch {
                return false;
            }
        }

        public void Destory() {
            Reset();
        }

        public bool IsDone() {
            if (webRequest != null) {
                return webRequest.isDone;
            }

            // With no request the unit counts as finished and keeps this error, so GetError
            // returns non-null and the caller treats the unit as failed.
            Error = "WebRequest is nil!";
            return true;
        }

        public long DownloadedSize() {
            return webRequest != null ? (long) webRequest.downloadedBytes : 0;
        }

        public void BeganDownload() {
            if (webRequest == null && saveFilePath != null) {
                Debug.Log(url);
                webRequest = UnityWebRequest.Get(url);
                DownloadHandlerFile dhFile = new DownloadHandlerFile(saveFilePath);
                // An aborted download removes its partial file instead of leaving it on disk.
                dhFile.removeFileOnAbort = true;
                webRequest.downloadHandler = dhFile;
                webRequest.SendWebRequest();
            }
        }

        public void Reset() {
            if (webRequest != null) {
                webRequest.Dispose();
                webRequest = null;
            }
        }

        public string GetError() {
            if (webRequest != null) {
                // Error is overwritten only while a request exists, so call this before Destory or
                // Reset, which drop the request.
                Error = webRequest.error;
            }

            return Error;
        }

        public bool CheckFile(bool bClean = true) {
            var bOk = true;
            // The downloaded file must exist, since OpenRead throws otherwise. Length is checked
            // first, so the CRC is computed only for a file of the expected size.
            using (var fs = File.OpenRead(saveFilePath)) {
                if (fs.Length != assetSize) {
                    bOk = false;
                    Error = string.Format("文件长度校验不通过，期望值:{0}，实际值:{1}", assetSize, fs.Length);
                } else {

                    if (Assets.verifyBy == VerifyBy.CRC) {
                        var crc = Utility.GetCRC32Hash(fs);
                        if (!crc.Equals(this.crc, System.StringComparison.OrdinalIgnoreCase)) {
                            bOk = false;
                            Error = string.Format("文件hash校验不通过，期望值:{0}，实际值:{1}", this.crc, crc);
                        }
                    }
                }
            }

            // By default a failed check deletes the file, so the next attempt downloads it from
            // the start.
            if (bClean && bOk == false) {
                CleanUp();
            }

            return bOk;
        }

        public void CleanUp() {
            if (File.Exists(saveFilePath)) {
                File.Delete(saveFilePath);
            }
        }
    }
}
