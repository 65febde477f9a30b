/*
 * Checks the Lua side of the game against packed data folders. StartUp boots the environment, and
 * require looks in the bundle before Resources. LuaBehaviour gives each instance its own script
 * table, and BehaviourData fills that table from serialized pools. xLua converts Lua tables into
 * game records. Each session's LuaBytes/ files become modules named with dots, and the empty or
 * tiny Main.bytes is the entry chunk run at boot.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEditor;
using UnityEngine;
using XLua;
using Xunit;

[Collection("Engine")]
public class LuaTests
{
    static LuaEnv Env => LuaEnvironment.Instance().LuaEnv;

    /// <summary>
    /// Converts a Lua global to T through xLua, e.g. a Lua sequence of strings into string[].
    /// </summary>
    static T Global<T>(string name) => Env.Global.Get<T>(name);

    [Fact]
    public void StartUpBootsLuaAndMainRunsAndCallsCSharp()
    {
        Play.StartPacked(new Dictionary<string, string>
        {
            ["LuaBytes/Main.bytes"] = "booted = require('game.version') CS.UnityEngine.GameObject('made by Main')",
            ["LuaBytes/game/version.bytes"] = "return 'v1'",
        });

        new GameObject("StartUp").AddComponent<StartUp>();
        // One frame is enough for StartUp to boot Lua and run Main, including its call back into
        // GameObject.
        Engine.Step();

        Assert.Equal("v1", Global<string>("booted"));
        Assert.NotNull(GameObject.Find("made by Main"));
    }

    [Fact]
    public void RequireTriesTheBundleThenResourcesAndFailsWithTheLoadersNamed()
    {
        Play.StartPacked(new Dictionary<string, string>
        {
            ["LuaBytes/Main.bytes"] = "",
            ["LuaBytes/a/b.bytes"] = "return 'bundle'",
            ["Resources/a/b.bytes"] = "return 'resources'",
            ["Resources/only.bytes"] = "return 'resources only'",
        });

        // a.b exists in both places and the bundle copy wins.
        Assert.Equal("bundle", Env.DoString("return require('a.b')")[0]);
        // A module found only under Resources is still loaded as a fallback.
        Assert.Equal("resources only", Env.DoString("return require('only')")[0]);
        var e = Assert.Throws<LuaException>(() => Env.DoString("require('missing')"));
        // The failure message names the custom loader list that was searched.
        Assert.Contains("in CustomLoaders", e.Message);
    }

    /// <summary>
    /// Awake starts a fresh global log and later callbacks append to it; the names it records show
    /// that component and transform were set before Awake ran.
    /// </summary>
    const string BehaviourScript = @"
local M = { cfg = {} }
function M.Awake() log = { 'Awake ' .. M.component.name .. ' ' .. M.transform.name } end
function M.Start() log[#log + 1] = 'Start' end
function M.OnDestroy() log[#log + 1] = 'OnDestroy' end
return M";

    /// <summary>As a prefab arrives: the serialized luaPath is set before Awake runs.</summary>
    static GameObject NewScripted(string name, Action<GameObject> before = null)
    {
        // Components added to an inactive object wait for activation before Awake, so luaPath and
        // any components added by before are in place first.
        var go = new GameObject(name);
        go.SetActive(false);
        // Lets a caller add components such as BehaviourData before LuaBehaviour exists.
        before?.Invoke(go);
        go.AddComponent<LuaBehaviour>().luaPath = "ui.panel";
        go.SetActive(true);
        return go;
    }

    [Fact]
    public void LuaBehaviourScriptGetsItsComponentAndRunsItsCallbacks()
    {
        Play.StartPacked(new Dictionary<string, string>
        {
            ["LuaBytes/Main.bytes"] = "",
            ["LuaBytes/ui/panel.bytes"] = BehaviourScript,
        });

        var go = NewScripted("panel");
        var first = go.GetComponent<LuaBehaviour>().Lua();
        // The script table's component field points back at the behaviour that owns it.
        Assert.Same(go.GetComponent<LuaBehaviour>(), first.Get<LuaBehaviour>("component"));
        Engine.Step();
        // Awake runs on activation, and Start only after the next frame.
        Assert.Equal(new[] { "Awake panel panel", "Start" }, Global<string[]>("log"));

        // each instance runs the chunk again and gets a table of its own
        var second = NewScripted("other").GetComponent<LuaBehaviour>().Lua();
        Assert.Equal("other", second.Get<LuaBehaviour>("component").name);
        // The first table still points at its own component, so the second instance did not share
        // or overwrite it.
        Assert.Same(go.GetComponent<LuaBehaviour>(), first.Get<LuaBehaviour>("component"));

        UnityEngine.Object.Destroy(go);
        Engine.Step();
        // [^1] is the last entry, appended by OnDestroy after the destroy frame.
        Assert.Equal("OnDestroy", Global<string[]>("log")[^1]);

        // A behaviour with no script gets no table, and its Awake throws nothing.
        var errors = new List<string>();
        // Collects only exceptions logged while the bare behaviour is added.
        Application.LogCallback onLog = (text, stack, type) => { if (type == LogType.Exception) errors.Add(text); };
        Application.logMessageReceived += onLog;
        var bare = new GameObject("bare").AddComponent<LuaBehaviour>();
        Application.logMessageReceived -= onLog;
        Assert.Null(bare.Lua());
        Assert.Empty(errors);
    }

    /// <summary>
    /// Writes a private instance field by reflection, standing in for values the editor would
    /// serialize.
    /// </summary>
    static void SetField(object o, string name, object value) =>
        o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(o, value);

    /// <summary>
    /// GetPropertyType combines a kind, a start index into that kind's pool and an element count
    /// into one type value; count 0 marks a single value.
    /// </summary>
    static RuntimeProperty Prop(string key, int type, int idx, int count = 0) =>
        new RuntimeProperty { key = key, type = BehaviourData.GetPropertyType(type, idx, count) };

    [Fact]
    public void BehaviourDataPutsItsValuesIntoTheScriptTableByPath()
    {
        Play.StartPacked(new Dictionary<string, string>
        {
            ["LuaBytes/Main.bytes"] = "",
            ["LuaBytes/ui/panel.bytes"] = BehaviourScript,
        });
        var target = new GameObject("target");

        var go = NewScripted("panel", g =>
        {
            // what the editor serializes
            var data = g.AddComponent<BehaviourData>();
            // The pools are indexed per kind: hp is integers[0] = 7, ids are integers[1..2] = 10,
            // 11, scales are decimals[1..2] = 2, 0.25, tags are strings[0..1], and items are
            // objects[0..1] = target, null.
            SetField(data, "propertys", new[]
            {
                Prop("hp", 0, 0), Prop("cfg.ids", 1, 1, 2), Prop("speed", 2, 0), Prop("cfg.scales", 3, 1, 2),
                Prop("title", 4, 0), Prop("tags", 5, 0, 2), Prop("target", 6, 0), Prop("items", 7, 0, 2),
            });
            SetField(data, "integers", new[] { 7, 10, 11 });
            SetField(data, "decimals", new[] { 1.5f, 2f, 0.25f });
            SetField(data, "strings", new[] { "boss", "b" });
            SetField(data, "objects", new UnityEngine.Object[] { target, null });
        });

        LuaTable t = go.GetComponent<LuaBehaviour>().Lua();
        Assert.Equal(7, t.Get<int>("hp"));
        Assert.Equal(1.5, t.Get<double>("speed"));
        Assert.Equal("boss", t.Get<string>("title"));
        Assert.Same(target, t.Get<GameObject>("target"));
        var cfg = t.Get<LuaTable>("cfg");
        Assert.Equal(new[] { 10, 11 }, cfg.Get<int[]>("ids"));
        Assert.Equal(new[] { 2.0, 0.25 }, cfg.Get<double[]>("scales"));
        Assert.Equal(new[] { "boss", "b" }, t.Get<string[]>("tags"));
        // a missing object leaves a hole: only [1] is set
        var items = t.Get<LuaTable>("items");
        Assert.Same(target, items.Get<int, GameObject>(1));
        Assert.Null(items.Get<int, GameObject>(2));

        // a dotted key needs its parent table: a fresh table has none
        var e = Assert.Throws<LuaException>(() => go.GetComponent<BehaviourData>().GetProperties());
        Assert.Contains("can not set value to cfg.ids", e.Message);

        // a prefab whose BehaviourData holds no values still wakes its script
        File.WriteAllText(Path.Combine(Application.dataPath, "Resources", "panel.prefab"),
            @"{""name"":""panel"",""components"":[{""type"":""BehaviourData""},{""type"":""LuaBehaviour"",""fields"":{""luaPath"":""ui.panel""}}]}");
        UnityEngine.Object.Instantiate(Resources.Load<GameObject>("panel"));
        // An instantiated copy is named with "(Clone)", and the Awake entry shows the script woke
        // with that name.
        Assert.Equal("Awake panel(Clone) panel(Clone)", Global<string[]>("log")[0]);
    }

    [Fact]
    public void LuaUsesWrappedAndReflectedTypesAndTablesBecomeGameRecords()
    {
        Play.StartPacked(new Dictionary<string, string> { ["LuaBytes/Main.bytes"] = "" });

        // RecyclePool through its generated wrap, GameObject/Vector3 by reflection
        var r = Env.DoString(@"
local go = CS.UnityEngine.GameObject('pool')
local pool = go:AddComponent(typeof(CS.RecyclePool))
go.transform.position = CS.UnityEngine.Vector3(1, 2, 3) * 2
return pool.PrefabCot, pool.RecycleItemCount, go.transform.position.z, pool.gameObject == go");
        Assert.Equal(new object[] { 0, 0, 6.0, true }, r);

        // pos is a nested table that becomes a Vector2Int, and NpcCityType 2 becomes an enum
        // value; buildInfo is left out.
        var grid = Env.DoString("return { pos = { x = 3, y = 4 }, resID = 9, ownerInfo = { ownerName = 'o' }, NpcCityType = 2, inWar = true }")[0];
        // The table is stored as a global so that Global<T> can convert it to the record type.
        Env.Global.Set("grid", grid);
        var info = Global<GameScene.GridInfo>("grid");
        Assert.Equal(new Vector2Int(3, 4), info.pos);
        Assert.Equal(9, info.resID);
        Assert.Equal("o", info.ownerInfo.ownerName);
        Assert.Equal(GameScene.NpcCityType.Jun, info.NpcCityType);
        Assert.True(info.inWar);
        // A key absent from the table leaves a reference field null.
        Assert.Null(info.buildInfo);

        Env.DoString("army = { army_uid = 5, march = { back_size = 2 } }");
        var army = Global<GameScene.Army>("army");
        // The Lua number 5 converts to the record's ulong field.
        Assert.Equal(5ul, army.army_uid);
        Assert.Equal(2, army.march.back_size);
        Assert.Equal(7, army.strength); // a missing key keeps the constructor's value
    }
}
