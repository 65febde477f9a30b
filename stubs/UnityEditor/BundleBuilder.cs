// Stand-in for Unity's BuildPipeline.BuildAssetBundles and for the project's bundle build script (neither is
// in src; README, "Stand-ins"). The build (BuildAssetBundles.targets, after Program's Build) runs it on the
// data folder Assets/: every top-level folder except Resources, StreamingAssets, Persistent and Editor becomes
// one bundle named after the folder in lower case, in the stand-in's bundle format (a zip archive whose entry
// names are the asset paths "Assets/<folder>/..."), written to StreamingAssets/<md5 of the bundle>; and the
// package version, Resources/Version.bytes, is the gzip of the JSON that libx.Version reads, made from the
// text source Assets/Version.json ({"version":"1.0.0","needExpand":false}). With a server folder it also lays
// out what the resource server serves (any static file server, e.g. python3 -m http.server): the remote
// config at the path of the channel's remoteUrl (Resources/channel.json), {platform}/{version}.bytes and
// {platform}/{hash}. Nothing of it is committed.
// Compiled into the game's assembly too (tests pack their own bundles with it); the MSBuild task part is
// compiled only by MSBuild's code task factory (NET is not defined there).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace UnityEditor
{
    public static class BundleBuilder
    {
        public static readonly string[] NotBundled = { "Resources", "StreamingAssets", "Persistent", "Editor" };
        public const string VersionSource = "Version.json";
        /// <summary>libx.Utility.GetCurrentPlatform() of the player on this machine.</summary>
        public const string ServerPlatform = "Linux";

        public class Bundle
        {
            public string name, hash, crc;
            public int len;
            public string[] assets;
            public byte[] data;
        }

        /// <summary>Packs the data folder's bundles and writes its package version; returns the bundles.</summary>
        public static List<Bundle> Build(string dataFolder, string serverFolder = null)
        {
            dataFolder = Path.GetFullPath(dataFolder);
            string version = "1.0.0";
            bool needExpand = false;
            string source = Path.Combine(dataFolder, VersionSource);
            if (File.Exists(source))
            {
                string text = File.ReadAllText(source);
                var m = Regex.Match(text, "\"version\"\\s*:\\s*\"([^\"]*)\"");
                if (m.Success) version = m.Groups[1].Value;
                needExpand = Regex.IsMatch(text, "\"needExpand\"\\s*:\\s*true");
            }

            var bundles = new List<Bundle>();
            foreach (string dir in Directory.GetDirectories(dataFolder).OrderBy(d => d, StringComparer.Ordinal))
            {
                string folder = Path.GetFileName(dir);
                if (NotBundled.Contains(folder, StringComparer.OrdinalIgnoreCase)) continue;
                var files = Directory.GetFiles(dir, "*", SearchOption.AllDirectories)
                    .Where(f => !f.EndsWith(".meta", StringComparison.Ordinal))
                    .OrderBy(f => f, StringComparer.Ordinal)
                    .Select(f => new KeyValuePair<string, byte[]>(
                        "Assets/" + f.Substring(dataFolder.Length + 1).Replace('\\', '/'), File.ReadAllBytes(f)))
                    .ToList();
                if (files.Count > 0) bundles.Add(MakeBundle(folder.ToLowerInvariant(), files));
            }

            string streaming = Path.Combine(dataFolder, "StreamingAssets");
            Directory.CreateDirectory(streaming);
            var hashes = new HashSet<string>(bundles.Select(b => b.hash));
            foreach (string old in Directory.GetFiles(streaming))
            {
                string n = Path.GetFileName(old);
                if (Regex.IsMatch(n, "^[0-9a-f]{32}$") && !hashes.Contains(n)) File.Delete(old);
            }
            foreach (var b in bundles) File.WriteAllBytes(Path.Combine(streaming, b.hash), b.data);

            string resources = Path.Combine(dataFolder, "Resources");
            Directory.CreateDirectory(resources);
            byte[] versionFile = Gzip(Encoding.UTF8.GetBytes(VersionJson(version, needExpand, bundles)));
            File.WriteAllBytes(Path.Combine(resources, "Version.bytes"), versionFile);

            string channel = Path.Combine(resources, "channel.json");
            var remote = File.Exists(channel) ? Regex.Match(File.ReadAllText(channel), "\"remoteUrl\"\\s*:\\s*\"([^\"]*)/([^/\"]+)\"") : Match.Empty;
            if (serverFolder != null && remote.Success)
            {
                string platform = Path.Combine(serverFolder, ServerPlatform);
                if (Directory.Exists(platform)) Directory.Delete(platform, true);
                Directory.CreateDirectory(platform);
                File.WriteAllBytes(Path.Combine(platform, version + ".bytes"), versionFile);
                foreach (var b in bundles) File.WriteAllBytes(Path.Combine(platform, b.hash), b.data);
                string item = "{\"ver\":" + Quote(version) + ",\"resUrl\":" + Quote(remote.Groups[1].Value) +
                              ",\"authUrl\":\"\",\"review\":false,\"launch\":\"\",\"package\":\"\",\"package_phone\":\"\"}";
                string config = "{\"android\":" + item + ",\"ios\":" + item + ",\"standlone\":" + item + "}";
                File.WriteAllText(Path.Combine(serverFolder, remote.Groups[2].Value), "{\"data\":{\"version_json\":" + Quote(config) + "}}");
            }
            return bundles;
        }

        /// <summary>A bundle of the given assets (path, bytes), the same bytes for the same contents.</summary>
        public static Bundle MakeBundle(string name, IEnumerable<KeyValuePair<string, byte[]>> assets)
        {
            var list = assets.ToList();
            byte[] data;
            using (var ms = new MemoryStream())
            {
                using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
                {
                    foreach (var a in list)
                    {
                        var entry = zip.CreateEntry(a.Key, CompressionLevel.Optimal);
                        entry.LastWriteTime = new DateTimeOffset(2000, 1, 1, 0, 0, 0, TimeSpan.Zero);
                        using (var s = entry.Open()) s.Write(a.Value, 0, a.Value.Length);
                    }
                }
                data = ms.ToArray();
            }
            string hash;
            using (var md5 = MD5.Create()) hash = string.Concat(md5.ComputeHash(data).Select(x => x.ToString("x2")));
            return new Bundle { name = name, hash = hash, crc = Crc32(data), len = data.Length, data = data, assets = list.Select(a => a.Key).ToArray() };
        }

        /// <summary>The JSON of libx.Version (public fields, as JsonUtility writes them).</summary>
        public static string VersionJson(string version, bool needExpand, IEnumerable<Bundle> bundles)
        {
            var sb = new StringBuilder();
            sb.Append("{\"version\":").Append(Quote(version)).Append(",\"needExpand\":").Append(needExpand ? "true" : "false").Append(",\"bundles\":[");
            sb.Append(string.Join(",", bundles.Select(b =>
                "{\"name\":" + Quote(b.name) + ",\"hash\":" + Quote(b.hash) + ",\"len\":" + b.len + ",\"crc\":" + Quote(b.crc) +
                ",\"deps\":[],\"assets\":[" + string.Join(",", b.assets.Select(Quote)) + "]}")));
            sb.Append("],\"ActiveVariants\":[]}");
            return sb.ToString();
        }

        public static byte[] Gzip(byte[] data)
        {
            using (var ms = new MemoryStream())
            {
                using (var gz = new GZipStream(ms, CompressionLevel.Optimal, true)) gz.Write(data, 0, data.Length);
                return ms.ToArray();
            }
        }

        static string Quote(string s)
        {
            var sb = new StringBuilder("\"");
            foreach (char c in s)
            {
                if (c == '"' || c == '\\') sb.Append('\\').Append(c);
                else if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
                else sb.Append(c);
            }
            return sb.Append('"').ToString();
        }

        public static string Crc32(byte[] data)
        {
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in data)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320u ^ (crc >> 1) : crc >> 1;
            }
            return (crc ^ 0xFFFFFFFFu).ToString("x8");
        }
    }
}

#if !NET
/// <summary>The MSBuild task that runs BundleBuilder.Build on the data folder.</summary>
public class BuildAssetBundles : Microsoft.Build.Utilities.Task
{
    public string DataFolder { get; set; }
    public string ServerFolder { get; set; }

    public override bool Execute()
    {
        var bundles = UnityEditor.BundleBuilder.Build(DataFolder, ServerFolder);
        Log.LogMessage(Microsoft.Build.Framework.MessageImportance.High,
            "Asset bundles: " + string.Join(", ", bundles.Select(b => b.name + " (" + b.assets.Length + " assets)")) + " -> " + DataFolder);
        return true;
    }
}
#endif
