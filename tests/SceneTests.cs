using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DRAVIREX;
using GameScene;
using UnityEngine;
using Xunit;

/// <summary>The world scene brought up the way Main's Scene.World does it: the shipped map manager, LoadMap on
/// SceneManager.OnStart, the main player, the HUD pools of the shipped MapHud prefab, a city model, the per-frame
/// UnitManager.OnUpdate and the camera over tile (50, 50).</summary>
static class ScenePlay
{
    public const ulong Me = 1001;

    public static SceneManager Start()
    {
        string persistent = Path.Combine(Path.GetTempPath(), "program-tests", Guid.NewGuid().ToString("N"));
        Play.Init(MapPlay.Assets(), persistent);
        UnityEngine.Object.Instantiate(Resources.Load<GameObject>("MapData/MapLayerManager"));
        var scene = SceneManager.Instance;
        bool loaded = false;
        scene.OnStart = () => scene.LoadMap();
        scene.loadCallback = (c, m, _) => loaded |= c >= m;
        for (int i = 0; i < 2000 && !loaded; i++) Engine.Step();
        Assert.True(scene.isLoaded);

        scene.SetMainPlayer(Me);
        var hud = UnityEngine.Object.Instantiate((GameObject)libx.Assets.LoadAsset("Assets/SGResources/UI/MapHud/MapHud.prefab", typeof(GameObject)).asset);
        scene.playerHUDPool = hud.transform.Find("SelfTeamHud").GetComponent<RecyclePool>();
        scene.otherHUDPool = hud.transform.Find("OtherTeamHud").GetComponent<RecyclePool>();
        scene.buildingHudPool = hud.transform.Find("SelfBuildHud").GetComponent<RecyclePool>();
        scene.otherBuildingHudPool = hud.transform.Find("OtherBuildHud").GetComponent<RecyclePool>();
        CacheData.SetPlayerModel(101, "Building", "zhucheng[1]");
        scene.OnUpdate = UnitManager.OnUpdate;
        UnitManager.ConfigLoaded = true;
        MapLayerManager.UpdateNewTiles = k => UnitManager.GetTile(k)?.SetGridDirty(true);
        scene.MoveCameraToTile(50, 50);
        Engine.Step();
        return scene;
    }

    /// <summary>Unloads the map the game's way (SceneManager.DestroyMap: quadtree, requests, world model) and
    /// drops the HUD pools, while the session still holds its layers.</summary>
    public static void Stop()
    {
        SceneManager.Instance.DestroyMap();
        UnitManager.DestroyAll();
        UnitManager.ConfigLoaded = false;
        MapLayerManager.UpdateNewTiles = null;
    }

    public static long Now() => Network.GameConnection.Instance().GetServerMillSeconds();
}

[Collection("Engine")]
public class SceneTests
{
    // PathFinder: breadth-first on the x-parity hex grid; a negative cost excludes a tile.
    [Fact]
    public void PathFinderGoesRoundABlockedTileAndFailsWhenTheGoalIsWalledOff()
    {
        var size = new Vector2Int(12, 12);
        var start = new Vector2Int(2, 5);
        var goal = new Vector2Int(6, 5);
        var blocked = new HashSet<Vector2Int> { new Vector2Int(3, 5), new Vector2Int(4, 5), new Vector2Int(4, 4) };
        Func<Vector2Int, Vector2Int, float> cost = (a, b) => blocked.Contains(b) ? -1f : 1f;

        Vector2Int[] path = PathFinder.FindPath(size, start, goal, cost);
        Assert.NotNull(path);
        Assert.Equal(start, path.First());
        Assert.Equal(goal, path.Last());
        Assert.DoesNotContain(path, p => blocked.Contains(p));
        for (int i = 1; i < path.Length; i++)
        {
            Vector2Int d = path[i] - path[i - 1];
            // x-parity neighbours: same column +-1, or the next column at dy 0 or (even x: -1, odd x: +1)
            bool near = (d.x == 0 && Math.Abs(d.y) == 1) ||
                        (Math.Abs(d.x) == 1 && (d.y == 0 || d.y == (path[i - 1].x % 2 == 0 ? -1 : 1)));
            Assert.True(near, $"{path[i - 1]} -> {path[i]}");
        }

        // Wall the goal off: all six neighbours of (6,5) (even column).
        foreach (var n in new[] { new Vector2Int(6, 4), new Vector2Int(6, 6), new Vector2Int(5, 5),
                                  new Vector2Int(7, 5), new Vector2Int(5, 4), new Vector2Int(7, 4) })
            blocked.Add(n);
        Assert.Null(PathFinder.FindPath(size, start, goal, cost));
    }

    // The pools PoolManager builds its flags on: an object handed back with PutTemp is handed out
    // again before a new one is made; RecycleTemps hides it (intoPool) and keeps it for reuse.
    [Fact]
    public void PoolReusesObjectsPutBack()
    {
        int made = 0;
        var hidden = new List<string>();
        var pool = new Pool<string>(4, () => "flag" + (++made), s => hidden.Add(s), null);

        string a = pool.Get();
        pool.PutTemp(a);
        Assert.Same(a, pool.Get());
        Assert.Equal(1, made);

        pool.PutTemp(a);
        pool.RecycleTemps();
        Assert.Equal(new[] { a }, hidden);
        Assert.Same(a, pool.Get());
        Assert.Equal("flag2", pool.Get());
    }

    // A city placed through ModifyGridInfo: on the next frame its model is on the Building layer, the
    // resource points under its 11 tiles are gone, and its label shows its name over the centre tile.
    [Fact]
    public void ACityPlacedThroughModifyGridInfoShowsOnItsTilesWithItsLabel()
    {
        var scene = ScenePlay.Start();
        try
        {
            var c = new Vector2Int(48, 47);
            var refGrids = GridInfoMethods.CalcPlayerRefGrid(c);
            int resourceTile = GridInfoMethods.SGetKey(47, 47);              // the shipped map's farm
            Assert.NotEqual(0, scene.ResourceLayer.dynamicProjs[resourceTile]);
            Assert.Contains(new Vector2Int(47, 47), refGrids);

            UnitManager.ModifyGridInfo(new GridInfo
            {
                pos = c, type = 1, CityType = 1, mapColor = 1,
                ownerInfo = new OwnerInfo { owner = ScenePlay.Me, ownerName = "me" },
                buildInfo = new BuildInfo { buildingID = 101, level = 1, name = "Luoyang", refGrids = refGrids },
            });
            Engine.Step();

            Vector2 world = MapPositionHelper.CaulculateTilePosBias(c);
            var model = MapLayerManager.Instance.GetLayer("Building").Renderer.SelectElements(world);
            Assert.Contains(model, e => e.Resource.Name == "zhucheng[1]");
            Assert.Equal(0, scene.ResourceLayer.dynamicProjs[resourceTile]);
            foreach (var g in refGrids)
            {
                Assert.True(UnitManager.GetGridInfoBy(g.x, g.y, out var info));
                Assert.Equal(c, info.pos);
                Assert.Equal(1, UnitManager.GetGridColor(g.x, g.y));
            }
            var label = UnityEngine.Object.FindObjectsOfType<FlowGameUnitBuilding>().Single(l => l.gameObject.activeInHierarchy);
            Assert.Equal("Luoyang", label.txt_name.text);
            Vector2 screen = MapPositionHelper.WorldPosToScreenPos(world) + label.flowOffset * CanvasAdaptor.ScaleFactor;
            Assert.Equal((Vector3)screen, label.transform.position);
        }
        finally { ScenePlay.Stop(); }
    }

    // A tile that never had a building claims none: placing a building on it leaves the one at tile (0, 0) shown.
    [Fact]
    public void ABuildingPlacedOnAFreshTileLeavesTheOneAtTheMapCornerShown()
    {
        var scene = ScenePlay.Start();
        try
        {
            // A far jump plays the cloud effect; its end (CloudEffectEnd) ends the camera change.
            var changes = new List<string>();
            scene.startChangeCamera = b => changes.Add("start " + b);
            scene.endChangeCamera = b => changes.Add("end " + b);
            scene.MoveCameraToTile(0, 0);
            for (int i = 0; i < 300 && changes.Count < 2; i++) Engine.Step();
            Assert.Equal(new[] { "start True", "end True" }, changes);
            var building = MapLayerManager.Instance.GetLayer("Building").Renderer;
            foreach (var c in new[] { new Vector2Int(0, 0), new Vector2Int(2, 2) })
            {
                UnitManager.ModifyGridInfo(new GridInfo
                {
                    pos = c, type = 1, CityType = 1, ownerInfo = new OwnerInfo { owner = ScenePlay.Me },
                    buildInfo = new BuildInfo { buildingID = 101, refGrids = new[] { c } },
                });
                Engine.Step();
                Assert.Contains(building.SelectElements(MapPositionHelper.CaulculateTilePosBias(c)), e => e.Resource.Name == "zhucheng[1]");
            }
            Assert.Contains(building.SelectElements(MapPositionHelper.CaulculateTilePosBias(Vector2Int.zero)), e => e.Resource.Name == "zhucheng[1]");
        }
        finally { ScenePlay.Stop(); }
    }

    // An army on a PathFinder path: drawn where the server time puts it along the path with its HUD and march
    // line, then at its goal; then removed.
    [Fact]
    public void AnArmyMarchesAlongItsPathByServerTimeArrivesAndIsRemoved()
    {
        var scene = ScenePlay.Start();
        try
        {
            Vector2Int from = new Vector2Int(52, 50), to = new Vector2Int(60, 55);
            // An army from the server (army_info, as GameConnection's army handlers convert it) keeps its tile.
            Assert.Equal(from, ArmyMethods.ConvertTo(new ArmyInfo.army_info { ArmyUid = 7, CurrentPos = new MapInfo.pos { X = 52, Y = 50 } }).current_pos);
            Vector2Int[] path = PathFinder.FindPathRel(from, to);
            Assert.Equal(from, path.First());
            Assert.Equal(to, path.Last());
            Assert.DoesNotContain(path.Skip(1), p => MapData.GetGrid(p.x, p.y).type == 301 || MapData.GetGrid(p.x, p.y).type == 302);

            long now = ScenePlay.Now();
            var army = new GameScene.Army
            {
                army_uid = 7, role_uid = ScenePlay.Me, role_name = "me", current_pos = from, state = 1,
                start_time = now - 4000, arrive_time = now + 4000, map_color = 1, use_plots = new int[0],
                march = new ArmyMarchInfo { start_pos = from, destination_pos = to, path = path, path_total_size = path.Length },
            };
            UnitManager.ModifyArmy(army);
            Engine.Step();

            // Half way in time: between path points (n-1)/2 and the next.
            var render = UnitManager.GetArmyRender(7);
            float f = (path.Length - 1) * 0.5f;
            int i = (int)f;
            Vector2 expected = Vector2.Lerp(MapPositionHelper.CaulculateTilePosBias(path[i]), MapPositionHelper.CaulculateTilePosBias(path[i + 1]), f - i);
            Assert.True(Vector2.Distance(expected, render.worldPos) < 0.05f, $"{render.worldPos} vs {expected}");
            Assert.Equal(path[i], army.current_pos);
            Assert.True(UnitManager.GetTile(path[i].x, path[i].y).armies.ContainsKey(7));
            Assert.True(render.armyHud.gameObject.activeInHierarchy);
            Engine.Step();
            Assert.Null(render.lineObject);         // the camera is over (50, 50): the line would be off screen

            // With the camera over the army, its march line to the goal is drawn.
            scene.MoveCameraToTile(path[i].x, path[i].y);
            Engine.Step();
            Assert.NotNull(render.lineObject);
            Assert.Contains(UnityEngine.Object.FindObjectsOfType<MeshFilter>(), f => f.name == "SolidLine" && f.gameObject.activeInHierarchy);

            army.start_time = now - 9000;
            army.arrive_time = now - 1000;
            Engine.Step();
            Assert.Equal(MapPositionHelper.CaulculateTilePosBias(to), render.worldPos);
            // Standing guard at its goal (state 7) it is still drawn, with that state's animation.
            army.state = 7;
            Engine.Step();
            Assert.NotNull(render.animeRender.GraphicsEntity());

            // RemoveArmy: gone from the model at once; its render, HUD and tile entry go on the next frame.
            var hud = render.armyHud;
            UnitManager.RemoveArmy(7);
            Assert.False(UnitManager.GetArmyInfo(7, out _));
            Engine.Step();
            Assert.Null(UnitManager.GetArmyRender(7));
            Assert.False(hud.gameObject.activeSelf);
            Assert.False(UnitManager.GetArmyGrid(7, out _));
        }
        finally { ScenePlay.Stop(); }
    }

    // ShowZhengCha: once the scout has run its time its label shows the time left over the goal; past the end
    // time the scout and its label go.
    [Fact]
    public void AScoutShowsItsTimerAtItsGoalAndGoesAtItsEndTime()
    {
        var scene = ScenePlay.Start();
        try
        {
            scene.ShowZhengCha(new Vector2Int(50, 50), new Vector2Int(53, 51), 0.2f, ScenePlay.Now() + 500);
            Engine.Step(0.5f);
            var label = UnityEngine.Object.FindObjectsOfType<FlowGameZhengCha>().Single(l => l.gameObject.activeInHierarchy);
            Assert.Equal("00:01", label.txt_buidRemain.text);
            System.Threading.Thread.Sleep(600);
            Engine.Step();
            Assert.False(label.gameObject.activeSelf);
            Assert.DoesNotContain(scene.GetComponentsInChildren<SpriteRenderer>(true), r => r.name.StartsWith("zhencha") && r.gameObject.activeSelf);
        }
        finally { ScenePlay.Stop(); }
    }

    // PlayEffect's birds and clouds: each of the three sky effects is loaded once and played by its index.
    [Fact]
    public void SkyEffectsAreLoadedOnceEachByTheirIndex()
    {
        var scene = ScenePlay.Start();
        try
        {
            UnityEngine.Random.InitState(1);
            for (int i = 0; i < 30; i++) scene.PlayEffect();
            var names = scene.GetComponentsInChildren<Transform>(true).Select(t => t.name).Where(n => n.StartsWith("TX_")).OrderBy(n => n, StringComparer.Ordinal);
            Assert.Equal(new[] { "TX_feiniao_02(Clone)", "TX_yun01(Clone)", "TX_yun01_3(Clone)" }, names);
        }
        finally { ScenePlay.Stop(); }
    }

    // TileGrid keeps a grid bit and an army bit; each is reported once (reading clears it) and neither
    // clears the other. ModifyGridInfo marks every tile of a footprint dirty.
    [Fact]
    public void TileGridDirtyBitsAreReadOnceAndModifyGridInfoMarksTheFootprint()
    {
        MapPositionHelper.MapSize = new Vector2Int(100, 100);
        try
        {
            var tile = new TileGrid(GridInfoMethods.SGetKey(10, 10));
            tile.SetGridDirty();
            tile.AddArmy(new GameScene.Army { army_uid = 3 });
            Assert.True(tile.isGridDirty());
            Assert.False(tile.isGridDirty());
            Assert.True(tile.isArmyDirty());
            Assert.False(tile.isArmyDirty());
            tile.SetArmyDirty(true);
            tile.SetGridDirty(false);
            Assert.True(tile.isArmyDirty());

            var c = new Vector2Int(21, 30);
            var refGrids = GridInfoMethods.CalcPlayerRefGrid(c);
            foreach (var g in refGrids) UnitManager.GetTile(g.x, g.y).isGridDirty();
            UnitManager.ModifyGridInfo(new GridInfo { pos = c, type = 1, buildInfo = new BuildInfo { refGrids = refGrids } });
            Assert.All(refGrids, g => Assert.True(UnitManager.GetTile(g.x, g.y).isGridDirty()));
        }
        finally { UnitManager.ClearGridInfos(); }
    }
}
