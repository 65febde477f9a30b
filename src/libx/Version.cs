/*
 * Defines the serializable manifest of bundles and assets, and the static methods that read, write
 * and compare manifests. A manifest is stored as GZip-compressed JSON; SaveVersionAt writes that
 * format and GetData reads it back. The packaged manifest comes from Resources. The updated
 * manifest lives in a file named by the MD5 of its version string, and that name is kept under a
 * PlayerPrefs key. NeedExpandResources and NeedUpdate compare the parts of the packaged version
 * with the stored or remote one.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;
using System.Collections.Generic;

namespace libx {
    [Serializable]
    public class AssetRef {
        public string asset;
        public string bundle;
    }

    [Serializable]
    public class BundleRef {
        public string name;
        public string hash;
        public int len;
        public string crc;
        // 依赖项列表
        public string[] deps;
        // 资源项列表
        public string[] assets;
    }

    [Serializable]
    public class Version {
        public string version;
        public bool needExpand;
        /// <summary>
        /// Appended to a version string to form the remote manifest's file name.
        /// </summary>
        public const string Extension = ".bytes";
        public const string VersionFile = "Version.bytes";
        public const string VersionFile_Runtime = "Version";
        public const string VersionKey = "UPDATE_VERSION";
        public List<BundleRef> bundles = new List<BundleRef>();
        public string[] ActiveVariants = new string[] {};

        // 安装包版本文件
        public static Version LoadPackageVersion() {
            // Loads the TextAsset named Version from Resources. Because GetData decompresses
            // first, the asset must hold GZip data.
            var data = Resources.Load<TextAsset>(VersionFile_Runtime);
            return GetData(data.bytes);
        }

        /// <summary>
        /// 加载更新版本，Persistent路径
        /// </summary>
        public static Version LoadUpdateVersion() {
            Version ver = null;
            if (PlayerPrefs.HasKey(VersionKey)) {
                // The PlayerPrefs value holds only the file name written by SaveVersion. The
                // folder is rebuilt from the app version, so a file saved under a different app
                // version is not found.
                var path = Path.Combine(
                    Application.persistentDataPath + "/" + Application.version + "/",
                    PlayerPrefs.GetString(VersionKey));
                Debug.LogWarning("update path:" + path);
                ver = LoadFromPath(path);
            }

            return ver;
        }

        /// <summary>
        /// 删除下来的资源
        /// </summary>
        public static void DeleteUpdateVersion() {
            if (PlayerPrefs.HasKey(VersionKey)) {
                var path = Path.Combine(
                    Application.persistentDataPath + "/" + Application.version + "/",
                    PlayerPrefs.GetString(VersionKey));
                PlayerPrefs.DeleteKey(VersionKey);
                try {
                    File.Delete(path);
                } catch {
                    // ignored
                }
            }
        }

        /// <summary>
        /// 是否需要安装Android下面的包
        /// </summary>
        public static bool NeedExpandResources() {
            if (Utility.GetCurrentPlatform() == "Android") {
                var package = LoadPackageVersion();
                if (package.needExpand) {
                    var local = LoadUpdateVersion();
                    if (local == null) {
                        return true;
                    }

                    // System.Version splits "1.0.5" into Major 1, Minor 0 and Build 5. A two-part
                    // string such as "1.0" has Build -1.
                    var packageV = System.Version.Parse(package.version);
                    var localV = System.Version.Parse(local.version);
                    // 大版本不一致
                    if (packageV.Major != localV.Major) {
                        return true;
                    }

                    // 可能需要加载资源包
                    if (packageV.Build >= localV.Build) {
                        // For example, package 1.0.5 against local 1.0.3 compares each packaged
                        // bundle's hash with the local list. Local 1.0.7 skips this check and
                        // returns false.
                        foreach (var bundle in package.bundles) {
                            var localBundle = local.bundles.Find(a => a.name == bundle.name);
                            // 没有找到或者hash不一致
                            if (localBundle == null || localBundle.hash != bundle.hash) {
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 检查是否需要资源更新。
        /// </summary>
        /// <returns>bool，true:需要更新 </returns>
        public static bool NeedUpdate(string remoteVersion) {
            // 检查大版本是否一致
            var localV = System.Version.Parse(LoadPackageVersion().version);
            System.Version.TryParse(remoteVersion, out var remoteV);
            // With local 1.2.3, remote 1.2.5 or an equal 1.2.3 returns true. Remote 1.3.5 (other
            // Minor), 1.2.1 (older Build) or an unparsable string returns false.
            if (remoteV == null || localV.Build > remoteV.Build || localV.Minor != remoteV.Minor) {
                return false;
            }

            return true;
        }

        // 加载资源路径，存储路径，存储的版本
        public static Version LoadFromPath(string path) {
            Version ver = null;
            if (File.Exists(path)) {
                try {
                    ver = GetData(File.ReadAllBytes(path));
                } catch {
                    Debug.LogErrorFormat("[Version Load] load update version: {0} failed!", path);
                }
            }

            return ver;
        }

        // 加载资源路径，存储路径，存储的版本。  开发阶段测试使用的
        public static Version LoadFromPathJson(string path)
        {
            // Reads plain JSON with no GZip step, unlike LoadFromPath.
            return JsonUtility.FromJson<Version>(File.ReadAllText(path));
        }

        /// <summary>
        /// 保存Version文件到指定目录或 Persistent 路径
        /// </summary>
        public static void SaveVersion(Version data, string dir) {
            // 需要mD5加密，和资源更新比较一致性
            var f = Utility.GetMD5Hash(data.version.ToString());
            var pp = Application.persistentDataPath + "/" + Application.version + "/";
            var path = String.IsNullOrEmpty(dir) ? pp : dir;
            // The file name is the MD5 of the version string, so saving the same version again
            // overwrites the same file.
            SaveVersionAt(data, Path.Combine(path, f));
            PlayerPrefs.SetString(VersionKey, f);
            PlayerPrefs.Save();
        }

        // 保存到指定文件
        public static void SaveVersionAt(Version data, string path) {
            // Converts the data to JSON, then to UTF-8 bytes, then compresses it with GZip;
            // GetData undoes these steps in reverse order.
            var str = JsonUtility.ToJson(data);
            var bytes = GZip.Compress(Encoding.UTF8.GetBytes(str));
            File.WriteAllBytes(path, bytes);
        }

        // 反序列化
        public static Version GetData(byte[] buffer) {
            // Any failure while decompressing or parsing yields null instead of an exception.
            try {
                var bytes = GZip.Decompress(buffer);
                var str = Encoding.UTF8.GetString(bytes);
                return JsonUtility.FromJson<Version>(str);
            } catch {
                // ignored
            }

            return null;
        }
    }
}
