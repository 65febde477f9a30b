using System.Collections.Generic;
using System.IO;
using System.Text;
using libx;
using UnityEditor;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class AssetsTests
{
    /// <summary>A fresh session whose data folder holds the given files, packed as the build packs Assets/.</summary>
    static string StartPacked(Dictionary<string, string> files)
    {
        string dir = Play.Start();
        foreach (var f in files)
        {
            string path = Path.Combine(dir, f.Key);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, f.Value);
        }
        BundleBuilder.Build(dir);
        return dir;
    }

    [Fact]
    public void LuaScriptLoadsFromThePackedBundleAndTheBundleUnloadsWhenReleased()
    {
        StartPacked(new Dictionary<string, string>
        {
            ["LuaBytes/Main.bytes"] = "require('game.start')",
            ["LuaBytes/game/start.bytes"] = "return 42",
        });

        BundleRequest request = Assets.LoadBundleByFile("Assets/LuaBytes/Main.bytes", false);
        Assert.Null(request.error);
        var script = request.LoadAsset("Assets/LuaBytes/game/start.bytes", typeof(TextAsset)) as TextAsset;
        Assert.Equal("return 42", script.text);
        Assert.Same(request, Assets.LoadBundleByFile("Assets/LuaBytes/Main.bytes", false));

        Assets.UnloadAsset(request);
        Assets.UnloadAsset(request);
        Assets.UnloadAsset(null);
        Engine.Step();
        Assert.Equal(LoadState.Unload, request.loadState);
        Assert.Null(request.assetBundle);
    }
}
