/*
 * Runs game code through xLua and the emulated engine. Lua calls into the generated wraps of an
 * RC4 class and of several enums, and the platform plug-in and QR camera answer native callbacks
 * sent by the test. The repository's Lua battle replay plays to its end, and a battle scene of
 * soldiers built from a prefab marches, fights and routs. Each test opens its own LuaEnv or
 * session and advances time with Engine.Step, giving an explicit step length where timing matters.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class RC4Tests
{
    [Fact]
    public void LuaSealsAndOpensThroughCSEdRC4()
    {
        using var env = new XLua.LuaEnv();
        // gsub returns a string and a count, but as a non-final expression in the return list it
        // is cut to the string. Each byte of the sealed text becomes two hex digits, so five bytes
        // give ten.
        object[] r = env.DoString("local rc4 = CS.ED.RC4('Wiki') local e = rc4:Encrypt('pedia') " +
            "return e:gsub('.', function(c) return string.format('%02X', c:byte()) end), rc4:Decrypt(e)");
        Assert.Equal("1021BF0420", r[0]);
        Assert.Equal("pedia", r[1]);
        // The generated constructor takes only a string key.
        var e = Assert.Throws<XLua.LuaException>(() => env.DoString("CS.ED.RC4(5)"));
        // The wrap's error message names the type and its constructor.
        Assert.Contains("invalid arguments to ED.RC4 constructor", e.Message);
    }

    [Fact]
    public void TheEnumWrapsCastNamesAndNumbersToTheirValues()
    {
        using var env = new XLua.LuaEnv();
        // __CastFrom takes either a member name or a number, and 1 maps to Update. Enum members
        // read as fields come back as the C# values.
        object[] r = env.DoString(@"
            return CS.Network.NetWorkState.__CastFrom('TIMEOUT') == CS.Network.NetWorkState.TIMEOUT,
                CS.TimeSchedulerType.__CastFrom(1), CS.TMPro.FontWeight.Bold, CS.TimeCounter.TimerType.Auto");
        Assert.Equal(true, r[0]);
        Assert.Equal(TimeSchedulerType.Update, r[1]);
        Assert.Equal(TMPro.FontWeight.Bold, r[2]);
        Assert.Equal(TimeCounter.TimerType.Auto, r[3]);
        // A cast from a string the enum does not accept raises a LuaException.
        Assert.Throws<XLua.LuaException>(() => env.DoString("CS.TMPro.HorizontalAlignmentOptions.__CastFrom('Middle')"));
    }
}

[Collection("Engine")]
public class PlatformTests
{
    [Fact]
    public void TakePhotoHandsTheNativeResultToTheCallback()
    {
        Play.Start();
        string result = null;
        // The callback runs only when the native answer arrives, which the test sends by hand to
        // the GameObject named PlatformPlugin.
        PlatformPlugin.Instance.TakePhoto("photo.jpg", data => result = data);
        // The native plug-in answers with UnitySendMessage("PlatformPlugin", "OnTakePhotoFinish", data).
        GameObject.Find("PlatformPlugin").SendMessage("OnTakePhotoFinish", "/tmp/photo.jpg");
        Assert.Equal("/tmp/photo.jpg", result);
        // Instance is the component on that GameObject, which is the object the native message is
        // addressed to.
        Assert.Same(PlatformPlugin.Instance, GameObject.Find("PlatformPlugin").GetComponent<PlatformPlugin>());
    }

    [Fact]
    public void QrCameraWaitsForPermissionAndReportsRefusalWithNoCamera()
    {
        Play.Start();
        var qr = new GameObject("qr").AddComponent<QRBehaviour>();
        bool refused = false;
        qr.OnRefused = r => refused = r;
        qr.StartQr();
        // Five steps of 1 s each pass with no permission granted.
        for (int i = 0; i < 5; i++) Engine.Step(1f);
        // No permission is granted here, so no camera texture is made and there are no pixels.
        Assert.Equal(Vector2.zero, qr.GetSize());
        Assert.Null(qr.GetPixels());
        // Back from the permission dialog with no camera listed: refused.
        qr.OnApplicationPause(false);
        Assert.True(refused);
    }

}

[Collection("Engine")]
public class BattleReplayTests
{
    /// <summary>A play session on the repository's data folder, where the battle prefabs are.</summary>
    static void StartOnRepoAssets()
    {
        string dir = AppContext.BaseDirectory;
        while (!System.IO.File.Exists(System.IO.Path.Combine(dir, "Program.csproj"))) dir = System.IO.Path.GetDirectoryName(dir);
        // The data path is the repository's Assets folder, so the real battle prefabs and Lua are
        // used, while persistent data goes to a new folder inside the session.
        Play.Init(System.IO.Path.Combine(dir, "Assets"), System.IO.Path.Combine(Play.Start(), "persistent"));
    }

    [Fact]
    public void TheShippedLuaReplayPlaysToItsEnd()
    {
        StartOnRepoAssets();
        using var env = new XLua.LuaEnv();
        env.AddLoader((ref string module) =>
        {
            // A module name such as Battle.Replay maps to LuaBytes/Battle/Replay.bytes. Returning
            // null lets xLua move on to its other loaders.
            string file = System.IO.Path.Combine(Application.dataPath, "LuaBytes", module.Replace('.', '/') + ".bytes");
            return System.IO.File.Exists(file) ? System.IO.File.ReadAllBytes(file) : null;
        });
        // Run's callback sets the global finished, which the test polls from C#.
        env.DoString("finished = false require('Battle.Replay').Run(function() finished = true end)");
        // The attacker (the card further back) charges 3 units with its move line shown, strikes, and the
        // defender dies; then the lines are hidden and the replay calls back.
        NBattleUnit attacker = UnityEngine.Object.FindObjectsOfType<NBattleUnit>().OrderBy(u => u.transform.position.z).First();
        float z = attacker.transform.position.z;
        // One 0.05 s step is enough for the move line to be on.
        Engine.Step(0.05f);
        Assert.True(attacker.moveLine.activeSelf);
        // At most 100 steps of 0.05 s, which is 5 s of game time.
        for (int frame = 0; frame < 100 && !env.Global.Get<bool>("finished"); frame++) Engine.Step(0.05f);
        Assert.True(env.Global.Get<bool>("finished"));
        // The attacker ends 3 units further along z than where it started.
        Assert.Equal(3f, attacker.transform.position.z - z, 3);
        Assert.False(attacker.moveLine.activeSelf);
        Assert.False(attacker.attackLine.activeSelf);

        // A move with no time jumps there and reports at once.
        bool moved = false;
        attacker.MoveTo(5, 0, () => moved = true);
        // moved is already true when MoveTo returns, so the callback runs inside the call.
        Assert.True(moved);
        Assert.Equal(5f, attacker.transform.position.z - z, 3);
    }
}

[Collection("Engine")]
public class BattleSceneTests
{
    /// <summary>A soldier template from its prefab: the baked clips and the mesh they play on.</summary>
    static GPUAnimator Soldier()
    {
        // Six clips of ten frames each, all looping except attack and die. Each has one empty
        // translation frame and one rotation frame with w set to 1.
        string clips = string.Join(",", new[] { "stand", "walk", "run", "attack", "die", "fall" }.Select(n =>
            $@"{{""name"":""{n}"",""loop"":{(n == "attack" || n == "die" ? "false" : "true")},""endFrame"":10,""frameTransList"":[{{}}],""frameRotList"":[{{""w"":1}}]}}"));
        Directory.CreateDirectory(Path.Combine(Application.dataPath, "Resources"));
        // The prefab is written as JSON into Resources under the data path and loaded through
        // Resources.Load, giving a MeshRenderer and a GPUAnimator set up with those clips.
        File.WriteAllText(Path.Combine(Application.dataPath, "Resources", "soldier.prefab"),
            $@"{{""name"":""soldier"",""components"":[{{""type"":""MeshRenderer""}},{{""type"":""GPUAnimator"",""fields"":{{""defaultClip"":""stand"",""clips"":[{clips}]}}}}]}}");
        return Resources.Load<GameObject>("soldier").GetComponent<GPUAnimator>();
    }

    static BattleScene Scene()
    {
        Play.Start();
        var go = new GameObject("BattleScene");
        // The object stays inactive while its fields are filled. Unity defers Awake and OnEnable
        // for a component added to an inactive object, so they see the fields set.
        go.SetActive(false);
        var scene = go.AddComponent<BattleScene>();
        // The same template serves all four fields.
        scene.Dunbing = scene.Gongbing = scene.Qiangbing = scene.Qibing = Soldier();
        scene.center = new GameObject("center").transform;
        scene.Arrow = new GameObject("arrow");
        scene.Smoke = new GameObject("smoke");
        new GameObject("puff").AddComponent<ParticleSystem>().transform.SetParent(scene.Smoke.transform);
        go.SetActive(true);
        // One 0.1 s step runs the scene's start-up, and go is set only after it.
        Engine.Step(0.1f);
        scene.go = true;
        return scene;
    }

    [Fact]
    public void UnitsMarchOntoTheirTargetsAndHitThem()
    {
        BattleScene scene = Scene();
        BtUnit[] units = scene.center.GetComponentsInChildren<BtUnit>();
        // Two sides of 64 + 53 + 53 + 29 = 199 units each, 398 in all.
        Assert.Equal(2 * (64 + 53 + 53 + 29), units.Length);
        // The side-1 unit whose AP is 5 is followed, and the test checks that it advances along
        // +z.
        BtUnit rider = Array.Find(units, u => u.playerID == 1 && u.AP == 5);
        Vector3 start = rider.transform.position;

        // Up to 300 steps of 0.1 s, stopping once the unit has a target nearer than its range.
        for (int frame = 0; frame < 300; frame++)
        {
            Engine.Step(0.1f);
            if (rider.target && Vector3.Distance(rider.target.transform.position, rider.transform.position) < rider.range) break;
        }
        Assert.True(rider.target && Vector3.Distance(rider.target.transform.position, rider.transform.position) < rider.range);
        Assert.True(rider.transform.position.z > start.z + 5);
        // Three more seconds of fighting must leave some side-0 unit below 10 HP and the smoke
        // particles playing.
        for (int frame = 0; frame < 30; frame++) Engine.Step(0.1f);
        Assert.Contains(units, u => u.playerID == 0 && u.HP < 10);
        Assert.True(scene.Smoke.GetComponentInChildren<ParticleSystem>().isPlaying);
    }

    [Fact]
    public void ASideWhoseHPReachesZeroRoutsAndFlees()
    {
        BattleScene scene = Scene();
        BtUnit[] side1 = Array.FindAll(scene.center.GetComponentsInChildren<BtUnit>(), u => u.playerID == 1);
        float[] z = Array.ConvertAll(side1, u => u.transform.position.z);
        // Setting HP1 to 0 by hand is enough: within 1 s the scene is marked complate and every
        // side-1 unit has fall set.
        scene.HP1 = 0;
        for (int frame = 0; frame < 10; frame++) Engine.Step(0.1f);
        Assert.True(scene.complate);
        Assert.All(side1, u => Assert.True(u.fall));
        // Side 1 stands at negative z and flees further that way, at three times its speed.
        for (int i = 0; i < side1.Length; i++) Assert.True(side1[i].transform.position.z < z[i] - 2);
    }
}
