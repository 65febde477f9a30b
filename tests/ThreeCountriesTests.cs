/*
 * Loads the ThreeCountries prefab scene from the repository's Assets folder on a 64 by 64 map. It
 * then checks MapTileManager's index and tile conversions, the fog that opens around registered
 * units, the row offset of mask cells, and MapCamManager's route preview and walking.
 * ThreeCountriesScene.Start clears the manager's tile map, unit list and position map before
 * DoRegister and DoCreateAllTile, since the shared Instance may still hold entries from an earlier
 * test. Map tile (tx, ty) sits at mask cell (-ty, -tx).
 */
using System;
using System.IO;
using System.Linq;
using ThreeCountries;
using UnityEngine;
using UnityEngine.Tilemaps;
using Xunit;

/// <summary>The ThreeCountries prototype scene (Assets/Resources/ThreeCountries/Scene.prefab) over the repository's data.</summary>
static class ThreeCountriesScene
{
    public static string Assets
    {
        get
        {
            // Walks up from the test output folder until it finds the folder that holds
            // Program.csproj, and returns that folder's Assets.
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "Program.csproj"))) dir = dir.Parent;
            return Path.Combine(dir.FullName, "Assets");
        }
    }

    /// <summary>Loads the scene, sizes the map and lays the fog over it, as the game's Lua does.</summary>
    public static MapTileManager Start()
    {
        Play.Init(Assets, Path.Combine(Path.GetTempPath(), "program-tests", Guid.NewGuid().ToString("N")));
        UnityEngine.Object.Instantiate(Resources.Load<GameObject>("ThreeCountries/Scene"));
        MapTileManager.tileMapWidth = MapTileManager.tileMapHeight = 64;
        MapTileManager m = MapTileManager.Instance;
        m.m_showTileMap.Clear();
        m.m_selfs.Clear();
        m.posMap.Clear();
        m.DoRegister();
        m.DoCreateAllTile();
        return m;
    }

    /// <summary>
    /// Tile (20, 18), for example, is read from cell (-18, -20, 0).
    /// </summary>
    public static Tile TileAt(MapTileManager m, int tx, int ty) => m._maskGrid.GetTile<Tile>(new Vector3Int(-ty, -tx, 0));

    public static MapCamManager AddMapCam()
    {
        var cam = new GameObject("MapCamManager").AddComponent<MapCamManager>();
        // The lingqi object is looked up as a sibling of the main camera under the camera's
        // parent.
        cam.lingqiObj = GameObject.Find("Main Camera").transform.parent.Find("lingqi").gameObject;
        return cam;
    }

    public static void RunUntil(Func<bool> done, int maxFrames = 5000)
    {
        // Steps until done() holds or maxFrames runs out. The check that follows fails the test on
        // a timeout.
        for (int i = 0; i < maxFrames && !done(); i++) Engine.Step();
        Assert.True(done());
    }
}

[Collection("Engine")]
public class ThreeCountriesTests
{
    [Fact]
    public void IndexAndTileRoundTripWithRowsOfTheMapWidth()
    {
        MapTileManager.tileMapWidth = 100;
        MapTileManager.tileMapHeight = 60;
        // Index = y * width + x, so (5, 3) on a 100-wide map gives 3 * 100 + 5 = 305.
        Assert.Equal(305, MapTileManager.DoTile2Index(5, 3));
        // Samples every 37th index and checks that converting to a tile and back returns the same
        // index.
        for (int i = 0; i < 100 * 60; i += 37)
        {
            MapTileManager.DoIndex2Tile(i, out int x, out int y);
            Assert.InRange(y, 0, 59);
            Assert.Equal(i, MapTileManager.DoTile2Index(x, y));
        }
    }

    [Fact]
    public void TheRiderClearsTheFogAroundItAndItComesBackWhenItLeaves()
    {
        MapTileManager m = ThreeCountriesScene.Start();
        // The rider stands on map tile (20,18); everything starts masked.
        Assert.Same(m.testMaskTile, ThreeCountriesScene.TileAt(m, 20, 18));
        Engine.Step();   // QiBing starts, registers its body and clears the fog once it stands still
        Assert.Equal("body0", m.m_selfs[0].name);
        // testMaskTile1 marks cleared fog and testMaskTile marks fog still in place. Tile (20, 20)
        // is open while (20, 21) stays masked.
        Assert.Same(m.testMaskTile1, ThreeCountriesScene.TileAt(m, 20, 18));
        Assert.Same(m.testMaskTile1, ThreeCountriesScene.TileAt(m, 20, 20));
        Assert.False(m.m_showTileMap[MapTileManager.DoTile2Index(21, 18)].isShowMask);
        Assert.Same(m.testMaskTile, ThreeCountriesScene.TileAt(m, 20, 21));
        Assert.Same(m.testMaskTile, ThreeCountriesScene.TileAt(m, 30, 30));

        // Moved a few tiles away, the fog closes behind it and opens around it (driven through the wrap, as
        // the game's Lua does).
        GameObject.Find("qibing0").transform.position = m.DoTile2World(new Vector3Int(-28, -22, 0)) + new Vector3(0, 0.8f);
        // A second unit keeps the fog open around it while the rider moves.
        var other = new GameObject("body");
        // Cell (-40, -30) is tile (30, 40). The 0.8 lift matches the height the route points use.
        other.transform.position = m.DoTile2World(new Vector3Int(-40, -30, 0)) + new Vector3(0, 0.8f);
        m.AddMarchShadow(other);
        // The Lua wrap reaches MapTileManager through CS bindings. Its numbers come back as
        // objects and are converted before the comparison.
        using var env = new XLua.LuaEnv();
        object[] r = env.DoString(@"local M = CS.ThreeCountries.MapTileManager
            M.Instance:DoUpdateAllMask(0)
            return M.DoIndex2Tile(M.DoTile2Index(20, 18))");
        Assert.Equal(new[] { 20, 18 }, r.Select(Convert.ToInt32));
        // The rider's old tile closes again. Tile (22, 28), at the rider's new cell (-28, -22), is
        // open, and so is (30, 40) beside the second unit.
        Assert.Same(m.testMaskTile, ThreeCountriesScene.TileAt(m, 20, 18));
        Assert.Same(m.testMaskTile1, ThreeCountriesScene.TileAt(m, 22, 28));
        Assert.Same(m.testMaskTile1, ThreeCountriesScene.TileAt(m, 30, 40));
    }

    [Fact]
    public void SwappingAMaskTileKeepsTheCellsRowOffset()
    {
        MapTileManager m = ThreeCountriesScene.Start();
        var odd = new MapTile();
        // Tile (5, 4) is cell (-4, -5), and tile (6, 4) below is cell (-4, -6).
        odd.DoSetBind(MapTileManager.DoTile2Index(5, 4), m._maskGrid);
        odd.DoSetTile(m.testMaskTile, m.testMaskTile1);
        var even = new MapTile();
        even.DoSetBind(MapTileManager.DoTile2Index(6, 4), m._maskGrid);
        even.DoSetTile(m.testMaskTile, m.testMaskTile1);

        odd.DoShowOrHideMask();
        even.DoShowOrHideMask();
        // Tile (5, 4)'s cell is shifted by -0.8 in x through its transform matrix, and tile (6,
        // 4)'s is not.
        Assert.Equal(-0.8f, m._maskGrid.GetTransformMatrix(new Vector3Int(-4, -5, 0)).m03);
        Assert.Equal(0f, m._maskGrid.GetTransformMatrix(new Vector3Int(-4, -6, 0)).m03);
    }

    [Fact]
    public void RoutePreviewAlongARowRunsFromTheRiderToTheTarget()
    {
        MapTileManager m = ThreeCountriesScene.Start();
        Engine.Step();
        MapCamManager cam = ThreeCountriesScene.AddMapCam();
        // The rider's tile is cell (-18,-20); the target is 130 cells further along the row.
        var target = new Vector3Int(-148, -20, 0);
        cam.clickMove(m.DoTile2World(target));

        // The route covers cells -19 to -148 along row -20, 130 points in all. It starts one cell
        // past the rider's own cell.
        Assert.Equal(130, cam.v3s.Count);
        Assert.Equal(m.DoTile2World(new Vector3Int(-19, -20, 0)) + new Vector3(0, 0.8f), cam.v3s[0]);
        Assert.Equal(m.DoTile2World(target) + new Vector3(0, 0.8f), cam.v3s[129]);
        Assert.True(cam.lingqiObj.activeSelf);
        Assert.Equal(cam.v3s[129], cam.lingqiObj.transform.position);
        // The dotted line has one child per route point.
        Assert.Equal(130, GameObject.Find("DottedLineObjParent").transform.childCount);
        // The rider walks the camera manager's own list object, not a copy of it.
        Assert.Same(cam.v3s, GameObject.Find("qibing0").GetComponent<QiBing>().posList);
    }

    [Fact]
    public void TheRiderWalksItsRouteAndACarriageIsSetOnARoadNearTheCamera()
    {
        MapTileManager m = ThreeCountriesScene.Start();
        Engine.Step();
        MapCamManager cam = ThreeCountriesScene.AddMapCam();

        mache carriage = UnityEngine.Object.FindObjectOfType<mache>();
        Assert.True(carriage.macheOjb.activeSelf);
        Assert.Equal(carriage.posList[0], carriage.transform.position);
        // The carriage ends at one of two road points and starts at the first point of its list.
        Assert.Contains(carriage.posList.Last(), new[] { new Vector3(6.4f, -28f), new Vector3(-8f, -35.2f) });
        Assert.NotEqual(0, carriage.anim.GetInteger("dir"));

        QiBing rider = GameObject.Find("qibing0").GetComponent<QiBing>();
        var target = new Vector3Int(-21, -22, 0);
        cam.clickMove(m.DoTile2World(target));
        Vector3 end = cam.v3s.Last();
        Engine.Step();
        // One frame after the click, the rider's animator dir value is above 20.
        Assert.True(rider.anim.GetInteger("dir") > 20);
        // The rider empties posList as it walks, so an empty list means it has arrived.
        ThreeCountriesScene.RunUntil(() => rider.posList.Count == 0);
        Engine.Step();
        Assert.Equal(end, rider.transform.position);
        Assert.False(cam.lingqiObj.activeSelf);
        // The target cell (-21, -22) is tile (22, 21), which is now open.
        Assert.Same(m.testMaskTile1, ThreeCountriesScene.TileAt(m, 22, 21));
    }
}
