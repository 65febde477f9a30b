/*
 * Drives the emulated engine frame by frame through the game's resource layer and its boot-time
 * services. These cover loading, sharing and unloading of bundles and assets, the saved version,
 * channel and language settings, size display, audio, and the hot update against a local HTTP
 * server. Each test starts a fresh session with Play.Start or Play.StartPacked and then advances
 * frames with Engine.Step, since completions and unloads take effect on a step rather than at the
 * call. StartWithShipped seeds a session from the repository's own Assets folder. LoopbackServer,
 * Bundle and RunVerify together publish a remote version, run VerifyAsset to a resting state and
 * start the download when it asks for one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using libx;
using UnityEditor;
using UnityEngine;
using Xunit;
using Version = libx.Version;

/// <summary>
/// xUnit runs the test classes of one collection one at a time, and every class in these files
/// joins Engine, so no two tests touch the shared engine session together.
/// </summary>
[Collection("Engine")]
public class AssetsTests
{
    /// <summary>
    /// Steps up to maxFrames frames while the condition is false, sleeping 2 ms between them so
    /// work on other threads, such as the loopback server answering, can finish. 600 frames give at
    /// least about 1.2 s of sleep.
    /// </summary>
    static void StepUntil(Func<bool> done, int maxFrames = 600)
    {
        for (int i = 0; i < maxFrames && !done(); i++)
        {
            Engine.Step();
            Thread.Sleep(2);
        }
        // Checked once more after the loop, so a condition met on the last frame passes and one
        // never met fails with "timed out".
        Assert.True(done(), "timed out");
    }

    [Fact]
    public void LuaScriptLoadsFromThePackedBundleAndTheBundleUnloadsWhenReleased()
    {
        // Both Lua files sit under LuaBytes, and the request found by Main.bytes also yields
        // start.bytes, so the test expects the two in one bundle.
        Play.StartPacked(new Dictionary<string, string>
        {
            ["LuaBytes/Main.bytes"] = "require('game.start')",
            ["LuaBytes/game/start.bytes"] = "return 42",
        });

        BundleRequest request = Assets.LoadBundleByFile("Assets/LuaBytes/Main.bytes", false);
        Assert.Null(request.error);
        var script = request.LoadAsset("Assets/LuaBytes/game/start.bytes", typeof(TextAsset)) as TextAsset;
        Assert.Equal("return 42", script.text);
        // Loading the same file again hands back the same request rather than a new one, so at
        // this point it has been loaded twice.
        Assert.Same(request, Assets.LoadBundleByFile("Assets/LuaBytes/Main.bytes", false));

        // Two releases match the two loads. The null release is expected to be ignored without
        // throwing, and the unload itself only happens on the next step.
        Assets.UnloadAsset(request);
        Assets.UnloadAsset(request);
        Assets.UnloadAsset(null);
        Engine.Step();
        Assert.Equal(LoadState.Unload, request.loadState);
        Assert.Null(request.assetBundle);
    }

    [Fact]
    public void AssetsLoadSharedAndCompleteOnTheNextFrameAndUnloadWhenNoLongerUsed()
    {
        Play.StartPacked(new Dictionary<string, string>
        {
            ["SGResources/Config/bounds.txt"] = "{\"name\":\"a\"}",
            ["SGResources/Prefabs/Box.prefab"] = "{\"name\":\"Box\",\"children\":[{\"name\":\"Lid\"}]}",
        });

        // Synchronous: the asset is there on return, completed still comes on the next frame, and a
        // release made right after setting completed does not drop the asset before it fires.
        AssetRequest text = Assets.LoadAsset("Assets/SGResources/Config/bounds.txt", typeof(TextAsset));
        Assert.Equal("{\"name\":\"a\"}", (text.asset as TextAsset).text);
        string seen = null;
        // completed is assigned after the synchronous load has already finished, yet it still
        // fires, on the following step.
        text.completed = r => seen = (r.asset as TextAsset).text;
        text.Release();
        // Release neither runs the callback nor drops the asset at once. seen stays null here, the
        // callback still reads the text one step later, and only then is the request unloaded.
        Assert.Null(seen);
        Engine.Step();
        Assert.Equal("{\"name\":\"a\"}", seen);
        Assert.Equal(LoadState.Unload, text.loadState);

        // Asynchronous and awaited; a second load shares the request, a cache hit completes again.
        AssetRequest prefab = Assets.LoadAssetAsync("Assets/SGResources/Prefabs/Box.prefab", typeof(GameObject));
        // The async request is not done on return; it completes only as frames are stepped.
        Assert.False(prefab.isDone);
        bool resumed = false;
        // A local async void method: resumed turns true only once the continuation after the await
        // runs, which StepUntil waits for.
        async void Await() { await prefab; resumed = true; }
        Await();
        StepUntil(() => resumed);
        Assert.NotNull((prefab.asset as GameObject).transform.Find("Lid"));

        AssetRequest again = Assets.LoadAsset("Assets/SGResources/Prefabs/Box.prefab", typeof(GameObject));
        Assert.Same(prefab, again);
        // One reference from LoadAssetAsync and one from this LoadAsset give 2.
        Assert.Equal(2, again.refCount);
        int hits = 0;
        // Setting completed on an already finished, shared request makes it fire once on the next
        // step.
        again.completed = r => hits++;
        Engine.Step();
        Assert.Equal(1, hits);

        // Released more often than loaded: clamped, unloaded once; a missing asset reports an error.
        Assets.UnloadAsset(prefab);
        // Three releases against two references: the count stops at 0 instead of going negative,
        // and the single unload follows on the next step.
        Assets.UnloadAsset(prefab);
        Assets.UnloadAsset(prefab);
        Assert.Equal(0, prefab.refCount);
        Engine.Step();
        Assert.Equal(LoadState.Unload, prefab.loadState);
        // A path with no asset still returns a request, with error set instead of an exception.
        Assert.NotNull(Assets.LoadAsset("Assets/SGResources/none.prefab", typeof(GameObject)).error);
    }

    [Fact]
    public void VersionSavedIsTheVersionLoaded()
    {
        Play.Start();
        var v = new Version { version = "1.2.5" };
        // One bundle with a crc, no deps and one asset, so the round trip covers the nested fields
        // as well as the version string.
        v.bundles.Add(new BundleRef { name = "lua", hash = "abc", len = 3, crc = "0a0b0c0d", deps = new string[0], assets = new[] { "Assets/LuaBytes/Main.bytes" } });
        Directory.CreateDirectory(Application.persistentDataPath + "/" + Application.version + "/");
        Version.SaveVersion(v, null);

        // PlayerPrefs holds the MD5 hash of "1.2.5", not the text, while LoadUpdateVersion still
        // returns the full version with its bundles.
        Assert.Equal(Utility.GetMD5Hash("1.2.5"), PlayerPrefs.GetString(Version.VersionKey));
        Version loaded = Version.LoadUpdateVersion();
        Assert.Equal("1.2.5", loaded.version);
        Assert.Equal("0a0b0c0d", loaded.bundles[0].crc);
        Assert.Equal("Assets/LuaBytes/Main.bytes", loaded.bundles[0].assets[0]);
    }

    /// <summary>A fresh session whose data folder holds copies of the repository's Assets/ files under the given folders.</summary>
    static string StartWithShipped(params string[] folders)
    {
        // Play.Start returns the session's data folder, into which the chosen repository folders
        // are copied, keeping their paths relative to Assets.
        string dir = Play.Start();
        // The repository root is found by walking up from the test binaries' folder until one
        // holds Program.csproj.
        string repo = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(repo, "Program.csproj"))) repo = Path.GetDirectoryName(repo);
        string assets = Path.Combine(repo, "Assets");
        foreach (string folder in folders)
            foreach (string f in Directory.GetFiles(Path.Combine(assets, folder), "*", SearchOption.AllDirectories))
            {
                // Every file ending in Version.bytes is skipped here. Only the file at
                // BundleBuilder.VersionSource is copied, after the loop.
                if (f.EndsWith("Version.bytes")) continue;
                string to = Path.Combine(dir, Path.GetRelativePath(assets, f));
                Directory.CreateDirectory(Path.GetDirectoryName(to));
                File.Copy(f, to);
            }
        File.Copy(Path.Combine(assets, BundleBuilder.VersionSource), Path.Combine(dir, BundleBuilder.VersionSource));
        return dir;
    }

    /// <summary>
    /// Copies only the Resources folder, which the channel and language tests read from.
    /// </summary>
    static void StartWithShippedSettings() => StartWithShipped("Resources");

    [Fact]
    public void ChannelRemoteUrlPointsAtThisMachineUnlessAnOverrideIsSet()
    {
        StartWithShippedSettings();
        Assert.Equal("http://127.0.0.1:8090/version?sign=1&sdk_type=0", ChannelData.GetRemoteUrl());
        // A string that is not a URL is refused. A valid one replaces the whole base, and the
        // query then carries only sign=1.
        Assert.False(ChannelData.SetDebugEnvUrl("not a url"));
        Assert.True(ChannelData.SetDebugEnvUrl("http://127.0.0.1:9000/cfg"));
        Assert.Equal("http://127.0.0.1:9000/cfg?sign=1", ChannelData.GetRemoteUrl());
        Assert.Equal("standlone", RemoteConfig.GetCurPlatform());
    }

    [Fact]
    public void LanguageFitFillsArgumentsInTheChosenLanguage()
    {
        StartWithShippedSettings();
        LanguageFit.Initialize();
        // An id followed by @-separated arguments: update_size with 1.0.1 and 2.00MB fills both
        // into the text of the default language.
        Assert.Equal("发现新资源1.0.1，大小2.00MB，是否更新？", LanguageFit.GetValue("update_size@1.0.1@2.00MB"));
        // Switching language_type takes effect without calling Initialize again. A third argument
        // that the English text has no place for is dropped.
        PlayerPrefs.SetString("language_type", "English");
        Assert.Equal("3 files failed to download. Retry?", LanguageFit.GetValue("update_failed@3@extra"));
        // An unknown id comes back unchanged.
        Assert.Equal("no_such_id", LanguageFit.GetValue("no_such_id"));
    }

    [Fact]
    public void DownloadSizeAndSpeedReadInTheLargestWholeUnit()
    {
        // Values are divided by 1024 while a larger unit fits and printed with two decimals. For
        // example, 2 * 1024 * 1024 is 2.00MB, 1536 / 1024 is 1.50KB, 512 stays in bytes, and
        // 1048576 / 1024 / 1024 is 1.00MB/s.
        Assert.Equal("2.00MB", DownloadUnit.GetDisplaySize(2 * 1024 * 1024));
        Assert.Equal("1.50KB", DownloadUnit.GetDisplaySize(1536));
        Assert.Equal("512.00B/s", DownloadUnit.GetDisplaySpeed(512));
        Assert.Equal("1.00MB/s", DownloadUnit.GetDisplaySpeed(1048576));
    }

    [Fact]
    public void AudioManagerPlaysMusicAndEffectsByAssetPath()
    {
        // The audio files are empty; only their paths matter, and the clip names come from the
        // file names.
        Play.StartPacked(new Dictionary<string, string>
        {
            ["SGResources/Audios/BGM01.mp3"] = "",
            ["SGResources/Audios/click.wav"] = "",
        });
        var audio = GameScene.AudioManager.Instance;
        // Music volume is set as 80 and read back as 0.8.
        audio.SetMusicVolume(80);
        Engine.Step();
        audio.PlayEffect("Assets/SGResources/Audios/click.wav");
        Engine.Step();
        Engine.Step();
        var sources = audio.GetComponents<AudioSource>();
        // No call here plays music, yet the first source holds BGM01, playing and looping, and the
        // effect lands on the second source.
        Assert.Equal("BGM01", sources[0].clip.name);
        Assert.True(sources[0].isPlaying && sources[0].loop);
        Assert.Equal(0.8f, audio.GetMusicVolume(), 3);
        Assert.Equal("click", sources[1].clip.name);
        Assert.True(sources[1].isPlaying);
        // No effect volume was set, so the effect plays at full volume.
        Assert.Equal(1f, sources[1].volume);
    }

    /// <summary>The resource server of the hot update: /{platform}/{ver}.bytes and /{platform}/{hash}.</summary>
    sealed class LoopbackServer : IDisposable
    {
        readonly HttpListener m_Listener = new HttpListener();
        public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();
        public string Url { get; }

        public LoopbackServer()
        {
            // Binding a TcpListener to port 0 makes the system choose a free loopback port, which
            // is read and then released for HttpListener to take.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = $"http://127.0.0.1:{port}";
            m_Listener.Prefixes.Add(Url + "/");
            m_Listener.Start();
            // A background thread, so the serve loop does not keep the test process alive.
            new Thread(Serve) { IsBackground = true }.Start();
        }

        void Serve()
        {
            while (m_Listener.IsListening)
            {
                HttpListenerContext ctx;
                // GetContext throws once Dispose closes the listener, which ends the thread.
                try { ctx = m_Listener.GetContext(); } catch { return; }
                byte[] body;
                // Files is locked because tests and Publish change it from the test thread while
                // this thread reads it. The key is the request's path, such as /cfg, and a missing
                // key answers 404 with no body.
                lock (Files) Files.TryGetValue(ctx.Request.Url.AbsolutePath, out body);
                ctx.Response.StatusCode = body is null ? 404 : 200;
                if (body != null) ctx.Response.OutputStream.Write(body, 0, body.Length);
                ctx.Response.Close();
            }
        }

        /// <summary>Publishes a version made of the given bundles (and their files unless left out).</summary>
        public void Publish(string ver, params BundleBuilder.Bundle[] bundles)
        {
            string root = "/" + Utility.GetCurrentPlatform() + "/";
            lock (Files)
            {
                // The version goes under /<platform>/<ver>.bytes as gzipped JSON and each bundle
                // under /<platform>/<hash>, the layout VerifyAsset downloads from.
                Files[root + ver + ".bytes"] = BundleBuilder.Gzip(Encoding.UTF8.GetBytes(BundleBuilder.VersionJson(ver, false, bundles)));
                foreach (var b in bundles) Files[root + b.hash] = b.data;
            }
        }

        public void Dispose() => m_Listener.Close();
    }

    /// <summary>
    /// A bundle holding a single text asset, built with the same builder the server publishes from.
    /// </summary>
    static BundleBuilder.Bundle Bundle(string name, string asset, string text) =>
        BundleBuilder.MakeBundle(name, new[] { new KeyValuePair<string, byte[]>(asset, Encoding.UTF8.GetBytes(text)) });

    /// <summary>Runs VerifyAsset against the server until it stops at a state where Lua would act.</summary>
    static (VerifyAsset verify, List<VERIFYSTATE> states) RunVerify(string resUrl, string ver)
    {
        // States are recorded in the order VerifyAsset reports them, so tests can compare the
        // whole sequence.
        var verify = new GameObject("verify").AddComponent<VerifyAsset>();
        var states = new List<VERIFYSTATE>();
        verify.onStateChanged = s => states.Add(s);
        verify.Initialize(new RemoteItem { ver = ver, resUrl = resUrl }, false);
        // The run stops at Complete, Error, ReadyToUpdate or UpdateFailed; states passed on the
        // way do not stop it.
        StepUntil(() => states.Count > 0 && (states[^1] == VERIFYSTATE.Complete || states[^1] == VERIFYSTATE.Error ||
                                             states[^1] == VERIFYSTATE.ReadyToUpdate || states[^1] == VERIFYSTATE.UpdateFailed));
        // At ReadyToUpdate nothing proceeds until StartUpdate is called, which must return true.
        // The run then goes on to Complete or UpdateFailed.
        if (states[^1] == VERIFYSTATE.ReadyToUpdate)
        {
            Assert.True(verify.StartUpdate());
            StepUntil(() => states[^1] == VERIFYSTATE.Complete || states[^1] == VERIFYSTATE.UpdateFailed);
        }
        return (verify, states);
    }

    [Fact]
    public void HotUpdateDownloadsTheChangedBundleThenFindsEverythingCurrent()
    {
        Play.StartPacked(new Dictionary<string, string>
        {
            ["LuaBytes/Main.bytes"] = "print('old')",
            ["SGResources/a.txt"] = "same",
        });
        using var server = new LoopbackServer();
        // Only luabytes changes. sgresources is published with the text it was packed with, so its
        // hash is expected to match the local one and only lua.len bytes are downloaded.
        var lua = Bundle("luabytes", "Assets/LuaBytes/Main.bytes", "print('new')");
        var same = Assets.GetBundleInfo("sgresources");
        server.Publish("1.0.1", lua, Bundle("sgresources", "Assets/SGResources/a.txt", "same"));

        var (verify, states) = RunVerify(server.Url, "1.0.1");
        Assert.Equal(new[] { VERIFYSTATE.Verify, VERIFYSTATE.GetRemoteVersion, VERIFYSTATE.ReadyToUpdate,
            VERIFYSTATE.UpdateProcess, VERIFYSTATE.ReLoadAssets, VERIFYSTATE.Complete }, states);
        Assert.Equal(lua.len, verify.TotalDownloadSize);
        Assert.Equal("1.0.1", Version.LoadUpdateVersion().version);
        Assert.Equal(new System.Version(1, 0, 1), Assets.Version);
        // The updated bundle is now read from updatePath under its hash, and loading Main.bytes
        // gives the new text.
        Assert.Equal(Assets.updatePath + lua.hash, Assets.GetDataPath("luabytes"));
        Assert.Equal(same.hash, Assets.GetBundleInfo("sgresources").hash);
        var req = Assets.LoadBundleByFile("Assets/LuaBytes/Main.bytes", false);
        Assert.Equal("print('new')", (req.LoadAsset("Assets/LuaBytes/Main.bytes", typeof(TextAsset)) as TextAsset).text);

        (verify, states) = RunVerify(server.Url, "1.0.1");
        // A second run against the same version finds nothing to fetch and goes straight to
        // Complete with a size of 0.
        Assert.Equal(new[] { VERIFYSTATE.Verify, VERIFYSTATE.GetRemoteVersion, VERIFYSTATE.Complete }, states);
        Assert.Equal(0, verify.TotalDownloadSize);
    }

    [Fact]
    public void HotUpdateFailsOnAMissingOrCorruptDownloadAndOnAMissingVersion()
    {
        string dir = Play.StartPacked(new Dictionary<string, string>
        {
            ["LuaBytes/Main.bytes"] = "print('old')",
            ["SGResources/a.txt"] = "old",
        });
        using var server = new LoopbackServer();
        var missing = Bundle("luabytes", "Assets/LuaBytes/Main.bytes", "print('new')");
        var corrupt = Bundle("sgresources", "Assets/SGResources/a.txt", "new");
        server.Publish("1.0.2", missing, corrupt);
        string root = "/" + Utility.GetCurrentPlatform() + "/";
        // Both bundles differ from the packed ones. Then luabytes is taken off the server, so it
        // answers 404, and one byte in the middle of the sgresources file is flipped with XOR
        // 0xFF.
        lock (server.Files)
        {
            server.Files.Remove(root + missing.hash);
            var bad = (byte[])corrupt.data.Clone();
            bad[bad.Length / 2] ^= 0xFF;
            server.Files[root + corrupt.hash] = bad;
        }

        var (verify, states) = RunVerify(server.Url, "1.0.2");
        Assert.Equal(VERIFYSTATE.UpdateFailed, states[^1]);
        // Both failures count, giving 2. The corrupt file is not kept in updatePath, and no
        // version is saved.
        Assert.Equal(2, verify.GetFailedCount());
        Assert.False(File.Exists(Assets.updatePath + corrupt.hash));
        Assert.False(PlayerPrefs.HasKey(Version.VersionKey));

        (verify, states) = RunVerify(server.Url, "1.0.3");
        // Version 1.0.3 was never published, so its version file answers 404 and the run ends in
        // Error instead of UpdateFailed.
        Assert.Equal(VERIFYSTATE.Error, states[^1]);
    }

    [Fact]
    public void BootRunsTheUpdateFromLuaToComplete()
    {
        string dir = StartWithShipped("Resources", "LuaBytes");
        // Main.bytes is replaced by a script that runs the HotUpdate module and quits when it
        // completes. BundleBuilder.Build then builds from the folder holding that script.
        File.WriteAllText(Path.Combine(dir, "LuaBytes", "Main.bytes"),
            "local u = require('HotUpdate') u.onComplete = function() CS.UnityEngine.Application.Quit() end u.Run()");
        BundleBuilder.Build(dir);
        using var server = new LoopbackServer();
        // The channel config is JSON placed as a JSON string inside version_json, so it is
        // serialized a second time. It names 1.0.0 as the version and this server as resUrl.
        string config = "{\"standlone\":{\"ver\":\"1.0.0\",\"resUrl\":\"" + server.Url + "\",\"review\":false}}";
        server.Files["/cfg"] = Encoding.UTF8.GetBytes("{\"data\":{\"version_json\":" + System.Text.Json.JsonSerializer.Serialize(config) + "}}");
        // Version.bytes is skipped by StartWithShipped, so this is the file Build just wrote, and
        // the update has nothing to download.
        server.Files["/" + Utility.GetCurrentPlatform() + "/1.0.0.bytes"] = File.ReadAllBytes(Path.Combine(dir, "Resources", "Version.bytes"));
        // The debug URL sends the channel lookup to /cfg on this server.
        Assert.True(ChannelData.SetDebugEnvUrl(server.Url + "/cfg"));

        new GameObject("StartUp").AddComponent<StartUp>();
        // StartUp boots the Lua side, and the test ends when the script's onComplete calls
        // Application.Quit.
        StepUntil(() => Engine.QuitRequested);
        Assert.Equal("1.0.0", Version.LoadUpdateVersion().version);
    }
}
