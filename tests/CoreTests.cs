/*
 * Sets up throwaway engine sessions and checks a few core helpers: MonoSingleton, GZip,
 * StringExtension and FileEx. Play gives each session its own temp data folder. It empties the
 * static state of libx.Assets so that requests from an earlier session do not carry over.
 * StartPacked writes the given files into that folder and then runs the bundle build over it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;
using Xunit;

/// <summary>Starts a fresh play session of the engine stand-in in a folder of its own.</summary>
static class Play
{
    public static string Start()
    {
        // The "N" format gives 32 hex digits with no hyphens, so every session folder name is
        // unique and safe as a path segment.
        string dir = Path.Combine(Path.GetTempPath(), "program-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        Init(dir);
        return dir;
    }

    /// <summary>A fresh session. libx.Assets keeps its requests for the whole process, as in the game; each
    /// session starts it afresh.</summary>
    public static void Init(string dataPath, string persistentPath = null)
    {
        // The engine is initialised first, then libx.Assets is reset; static fields that are
        // neither a dictionary nor a list keep their values.
        Engine.Init(dataPath, persistentPath);
        foreach (var f in typeof(libx.Assets).GetFields(BindingFlags.NonPublic | BindingFlags.Static))
            if (f.GetValue(null) is System.Collections.IDictionary d) d.Clear();
            else if (f.GetValue(null) is System.Collections.IList l) l.Clear();
        // Without this, libx.Assets would count itself as set up from the previous session even
        // though its collections were just emptied.
        typeof(libx.Assets).GetField("initialized", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
    }

    /// <summary>A fresh session whose data folder holds the given files, packed as the build packs Assets/.</summary>
    public static string StartPacked(Dictionary<string, string> files)
    {
        string dir = Start();
        foreach (var f in files)
        {
            // Keys are paths relative to the data folder, e.g. "LuaBytes/a/b.bytes", so the
            // missing subfolders are created first.
            string path = Path.Combine(dir, f.Key);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, f.Value);
        }
        // The build runs only after every file is on disk, since it packs whatever the folder
        // holds at that moment.
        UnityEditor.BundleBuilder.Build(dir);
        return dir;
    }
}

/// <summary>
/// A minimal singleton whose Value field tells the instances apart.
/// </summary>
class Keeper : MonoSingleton<Keeper>
{
    public int Value;
}

/// <summary>
/// Tests in one xUnit collection never run in parallel, which matters because every session
/// rewrites the engine's static state.
/// </summary>
[Collection("Engine")]
public class CoreTests
{
    [Fact]
    public void MonoSingletonKeepsTheFirstInstanceAndDestroysASecondCopy()
    {
        Play.Start();
        Keeper first = Keeper.Instance;
        first.Value = 7;
        var copy = new GameObject("copy");
        copy.AddComponent<Keeper>();
        // The duplicate is only removed once the engine steps a frame.
        Engine.Step();
        Assert.True(copy == null);
        Assert.Same(first, Keeper.Instance);
        // Value 7 confirms that the survivor is the instance created first, not the copy.
        Assert.Equal(7, Keeper.Instance.Value);

        Keeper.DestroyInstance();
        Engine.Step();
        // After DestroyInstance and a frame, Instance yields a newly made object.
        Assert.NotSame(first, Keeper.Instance);
    }

    [Fact]
    public void GZipRoundTrip()
    {
        // 5000 repeated characters compress well, so the packed form must be shorter.
        byte[] data = Encoding.UTF8.GetBytes(new string('x', 5000) + "end");
        byte[] packed = GZip.Compress(data);
        Assert.True(packed.Length < data.Length);
        Assert.Equal(data, GZip.Decompress(packed));
    }

    [Fact]
    public void StringExtensionParsesOrGivesZeroAndChecksNames()
    {
        Assert.Equal(42, libx.StringExtension.IntValue("42"));
        // Input that does not fully parse gives 0 rather than an exception; "-1" gives 0 for the
        // unsigned parser.
        Assert.Equal(0, libx.StringExtension.IntValue("4x2"));
        Assert.Equal(0u, libx.StringExtension.UIntValue("-1"));
        // 1L << 40 is 1099511627776, beyond int range, so this checks the 64-bit parser.
        Assert.Equal(1L << 40, libx.StringExtension.Int64Value((1L << 40).ToString()));
        Assert.False(libx.StringExtension.HasOtherStr("Player1名字"));
        Assert.True(libx.StringExtension.HasOtherStr("bad name!"));
    }

    [Fact]
    public void FileExSavesAndReadsAndFailsOnABadPath()
    {
        string dir = Play.Start();
        string path = Path.Combine(dir, "note.txt");
        // A missing file reads as null rather than throwing.
        Assert.Null(FileEx.ReadAllTxt(path));
        Assert.True(FileEx.SaveText(path, "hello"));
        Assert.Equal("hello", FileEx.ReadAllTxt(path));
        // SaveText does not create missing folders; it reports the failure as false.
        Assert.False(FileEx.SaveText(Path.Combine(dir, "missing", "note.txt"), "x"));
    }
}
