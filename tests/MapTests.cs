/*
 * Runs the shipped map from the repository's Assets folder through loading, tile geometry, camera
 * culling, route lines and animation. MapPlay finds Assets by walking up from the test binary and
 * starts a session with a fresh persistent folder. It instantiates the shipped MapLayerManager and
 * points its reader at the map bytes. With load, it drives the LoadBinaray coroutine by stepping
 * the engine until the progress callback reports completion. Tests that need a view add a camera
 * with CameraOver, whose position drives UpdateCamera.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DRAVIREX;
using UnityEngine;
using Xunit;

/// <summary>A play session over the repository's Assets/ (the shipped map), with the map manager set up
/// from the shipped prefab description and the map file read by MapLayerFile.LoadBinaray.</summary>
static class MapPlay
{
    public static string Assets()
    {
        // Climbs parent folders until one holds Assets/MapSource; reaching the filesystem root
        // without a match ends in the exception below.
        for (var d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
            if (Directory.Exists(Path.Combine(d.FullName, "Assets", "MapSource"))) return Path.Combine(d.FullName, "Assets");
        throw new DirectoryNotFoundException("Assets/ of the repository");
    }

    /// <summary>Starts a session and instantiates the shipped MapLayerManager; with load, reads the shipped map
    /// the way SceneManager.loadMapData does and returns the progress reports.</summary>
    public static List<(int c, int m)> Start(out MapLayerManager manager, bool load = true)
    {
        // Only the persistent folder is fresh; the data path is the repository's own Assets, which
        // nothing here writes to.
        string persistent = Path.Combine(Path.GetTempPath(), "program-tests", Guid.NewGuid().ToString("N"));
        Play.Init(Assets(), persistent);
        // The map is 100 by 100 tiles, so tile keys run from 0 to 9999 and per-tile arrays have
        // 10000 entries.
        MapPositionHelper.MapSize = new Vector2Int(100, 100);
        var prefab = Resources.Load<GameObject>("MapData/MapLayerManager");
        var go = UnityEngine.Object.Instantiate(prefab);
        manager = go.GetComponent<MapLayerManager>();
        // Start would also preload the scene's assets (SceneManager); the reader is made the way Start makes it.
        manager.mapDataStream = new MemoryStream(manager.MapData.bytes);
        manager.mapDataReader = new BinaryReader(manager.mapDataStream);
        manager.MapData = null;
        var reports = new List<(int, int)>();
        // With load false the manager has its reader but no layers have been read.
        if (!load) return reports;
        // Each progress report is (done, total), recorded in order for later checks.
        manager.StartCoroutine(MapLayerFile.LoadBinaray(null, "MapData/", (c, m) => reports.Add((c, m))));
        // Stops as soon as the last report has done >= total, capped at 2000 frames so a stalled
        // load ends the loop instead of hanging.
        for (int i = 0; i < 2000 && !(reports.Count > 0 && reports.Last().Item1 >= reports.Last().Item2); i++) Engine.Step();
        // One extra frame lets the coroutine finish whatever follows its final report, such as
        // closing the stream.
        Engine.Step();
        return reports;
    }

    /// <summary>A camera looking at the map plane from z = -10, centred over a tile.</summary>
    public static Camera CameraOver(MapLayerManager manager, Vector2Int tile)
    {
        var cam = new GameObject("GameCamera").AddComponent<Camera>();
        Vector2 p = MapPositionHelper.CaulculateTilePos(tile);
        // z = -10 places the camera in front of the map plane at z = 0, directly over the tile
        // centre.
        cam.transform.position = new Vector3(p.x, p.y, -10);
        // The manager takes its view from this camera on each UpdateCamera.
        manager.MainCamera = cam;
        return cam;
    }
}

[Collection("Engine")]
public class MapTests
{
    [Fact]
    public void TheShippedMapLoadsIntoLayersElementsProjectionsAndPaths()
    {
        var reports = MapPlay.Start(out var manager);

        Assert.Equal(new Vector2Int(100, 100), MapPositionHelper.MapSize);
        // Thirteen layers: the twelve names below plus Deco, which is checked further down.
        Assert.Equal(13, manager.GetLayerNum());
        var names = Enumerable.Range(0, 13).Select(i => manager.GetLayer(i).Name).ToList();
        foreach (var n in new[] { "Resource", "Zhou", "Jun", "Terrain", "lujing", "Color", "Shadow", "Army", "Ground_Ghange", "TopEffect", "BaseEffect", "Building" })
            Assert.Contains(n, names);
        // Each layer's Index equals its position in the manager's list.
        Assert.Equal(Enumerable.Range(0, 13), Enumerable.Range(0, 13).Select(i => manager.GetLayer(i).Index));

        // The lower-case name is expected to find the layer named "Resource".
        var resource = manager.GetLayer("resource");
        Assert.Equal("farm", resource.GetResProj(1));
        Assert.Equal("101", resource.GetResProjDataName(1));
        // One projection slot per tile: 100 * 100 = 10000.
        Assert.Equal(10000, resource.dynamicProjs.Length);
        Assert.Equal(144, manager.GetLayer("Deco").Renderer.RegElements.Length);
        // A name with a [n] suffix can resolve to a group resource.
        Assert.IsType<MapLayerResourcesGroup>(manager.GetLayer("TopEffect").GetRes("biaoji[1]"));
        Assert.NotNull(manager.GetLayer("Army").GetRes("mache/stand[1]"));

        var paths = manager.PathList;
        Assert.Equal(new[] { "road_east", "road_south" }, paths.Select(p => p.Name));
        Assert.Equal(81, paths[0].Points.Length);
        // The first road's 81 points start on tile (10, 50).
        Assert.Equal(new Vector2Int(10, 50), MapPositionHelper.ConvertWorldPosToTilePos(paths[0].Points[0]));

        // Progress ends with one report of all read, and no earlier report claims it.
        Assert.Equal((13 * 4, 13 * 4), reports.Last());
        Assert.All(reports.Take(reports.Count - 1), r => Assert.True(r.c < r.m));
        // The reader's stream is closed once loading ends.
        Assert.False(manager.mapDataStream.CanRead);
    }

    [Fact]
    public void TileAndWorldPointsRoundTripAndNeighboursTouch()
    {
        // The range includes negative tiles and tiles outside the map, since the conversion itself
        // does not clamp.
        for (int y = -3; y < 12; y++)
            for (int x = -3; x < 12; x++)
            {
                var t = new Vector2Int(x, y);
                Vector2 c = MapPositionHelper.CaulculateTilePos(t);
                Assert.Equal(t, MapPositionHelper.ConvertWorldPosToTilePos(c));
                // Any point inside the tile's 3.2 x 1.6 diamond belongs to it.
                Assert.Equal(t, MapPositionHelper.ConvertWorldPosToTilePos(c + new Vector2(1.1f, 0.2f)));
                Assert.Equal(t, MapPositionHelper.ConvertWorldPosToTilePos(c + new Vector2(-0.3f, -0.6f)));
                // The biased position sits 1.6 above the tile centre.
                Assert.Equal(c + new Vector2(0, 1.6f), MapPositionHelper.CaulculateTilePosBiasWith(x, y));
            }

        // GridInfoMethods.dirArrow0 / dirArrow1 (even / odd x): upper-left, lower-left, down, lower-right,
        // upper-right, up. Each must be a tile sharing an edge or a tip with this one, all six different.
        var even = new[] { (0, 1), (-1, 0), (-1, -1), (0, -1), (1, -1), (1, 0) };
        var odd = new[] { (0, 1), (-1, 1), (-1, 0), (0, -1), (1, 0), (1, 1) };
        foreach (var (t, dirs) in new[] { (new Vector2Int(6, 7), even), (new Vector2Int(7, 7), odd) })
        {
            Vector2 c = MapPositionHelper.CaulculateTilePos(t);
            var deltas = dirs.Select(d => MapPositionHelper.CaulculateTilePos(t + new Vector2Int(d.Item1, d.Item2)) - c).ToList();
            // Six distinct offsets prove no two directions land on the same tile.
            Assert.Equal(6, deltas.Distinct().Count());
            foreach (var d in deltas)
                Assert.True((Math.Abs(d.x) < 1e-4 && Math.Abs(Math.Abs(d.y) - 1.6f) < 1e-4)
                    || (Math.Abs(Math.Abs(d.x) - 1.6f) < 1e-4 && Math.Abs(Math.Abs(d.y) - 0.8f) < 1e-4), d.ToString());
        }

        // With clamping on, a point far past the map maps to the nearest edge tile, here x 99 and
        // y 0.
        Assert.Equal(new Vector2Int(99, 0), MapPositionHelper.ConvertWorldPosToTilePos(new Vector2(500, 20), true));
        // Valid coordinates run from 0 to 99, so 100 is out.
        Assert.False(MapPositionHelper.IsValidTile(100, 5));
        Assert.True(MapPositionHelper.IsValidTile(99, 99));
    }

    [Fact]
    public void MovingTheCameraReportsTheTilesThatCameAndWentAndCullsWithTheQuadtree()
    {
        MapPlay.Start(out var manager);
        var cam = MapPlay.CameraOver(manager, new Vector2Int(30, 30));
        var newTiles = new List<int>();
        HashSet<int> gone = null; List<int> shown = null;
        // A static callback outlives the test, so the finally block clears it.
        MapLayerManager.UpdateNewTiles = k => newTiles.Add(k);
        // d holds the tiles that left the view and t the tiles now shown.
        manager.ViewPortChanged = (d, t) => { gone = new HashSet<int>(d); shown = t; };
        try
        {
            // The first update and the position helper as the game's Lua reaches them, through their wraps.
            using var env = new XLua.LuaEnv();
            env.Global.Set("manager", manager);
            object[] r = env.DoString(@"manager:UpdateCamera(true)
                local H = CS.DRAVIREX.MapPositionHelper
                local t = H.ConvertWorldPosToTilePos(H.CaulculateTilePos(CS.UnityEngine.Vector2Int(7, 9)), false)
                return manager:GetLayerNum(), H.MapSize.x, t.x * 1000 + t.y, H.GetScreenTileIDs(CS.UnityEngine.Vector2Int(0, 0), 1).Count");
            // Lua returns integers and floats as different CLR types, so each result is made a
            // long; 7009 encodes the round-tripped tile (7, 9) as x * 1000 + y.
            Assert.Equal(new[] { 13L, 100L, 7009L, 4L }, r.Select(Convert.ToInt64));
            var first = manager.VisibleTiles.ToList();
            Assert.Contains(30 * 100 + 30, first);
            Assert.All(first, k => Assert.InRange(k, 0, 9999));
            // On the first update every visible tile is new, in the same order.
            Assert.Equal(first, newTiles);
            // Nothing was visible before, so nothing left.
            Assert.Empty(gone);

            // Tiles with a resource have their element on the Resource layer, the others none.
            var resource = manager.GetLayer("Resource");
            foreach (var k in first)
                Assert.Equal(resource.dynamicProjs[k] != 0, resource.Renderer.isRender(k));

            // The quadtree's current leaves are those the screen area overlaps, and static elements come up
            // only in them.
            var leaves = DRAVIREX.QuadtreeMap.Instance.CurrentNodes;
            Assert.All(leaves, n => Assert.True(n.RectArea.Overlaps(manager.ScreenArea)));
            // The current leaves are exactly the bottom nodes that overlap the screen area.
            Assert.Equal(DRAVIREX.QuadtreeMap.Instance.BottomNodes.Count(n => n.RectArea.Overlaps(manager.ScreenArea)), leaves.Length);
            var trees = manager.GetLayer("Deco").Renderer.RegElements;
            Assert.Contains(trees, e => e.Visible);
            Assert.Contains(trees, e => !e.Visible);
            // Any tree whose rendering position is on screen must be visible; trees that are
            // visible or hidden elsewhere prove that culling happened.
            Assert.All(trees.Where(e => manager.ScreenArea.Contains(e.GetRenderingPos())), e => Assert.True(e.Visible));

            newTiles.Clear();
            Vector2 p = MapPositionHelper.CaulculateTilePos(new Vector2Int(36, 30));
            // Six tiles along x is enough to bring new tiles into view and drop others.
            cam.transform.position = new Vector3(p.x, p.y, -10);
            // Without the true argument used for the first update, the manager reports only the
            // differences.
            manager.UpdateCamera();
            var second = manager.VisibleTiles;
            // The handler receives the manager's own visible list, not a copy.
            Assert.Same(second, shown);
            Assert.Equal(first.Except(second).OrderBy(k => k), gone.OrderBy(k => k));
            Assert.Equal(second.Except(first), newTiles);
            Assert.NotEmpty(newTiles);
            // Tiles that left the view lose their Resource elements.
            Assert.All(gone, k => Assert.False(resource.Renderer.isRender(k)));
        }
        finally
        {
            MapLayerManager.UpdateNewTiles = null;
        }
    }

    [Fact]
    public void RouteLinesBuildTheirPoints()
    {
        // Route lines need only the session and its SceneManager, not map data.
        MapPlay.Start(out var manager, load: false);
        var template = new GameObject("dotted").AddComponent<SpriteRenderer>();
        var arrow = new GameObject("linearrow").AddComponent<SpriteRenderer>();
        // The segment template carries a child named linearrow, which each copy keeps.
        arrow.transform.SetParent(template.transform, false);
        var path = new[] { new Vector2Int(10, 10), new Vector2Int(11, 10), new Vector2Int(12, 9) };
        var dotted = new Map.DottedLineObject(template);
        dotted.SetLine(path);
        dotted.CallCheck(1);
        // Segments are created as children of the SceneManager's transform; children without a
        // SpriteRenderer are ignored.
        var segments = GameScene.SceneManager.Instance.transform.Cast<Transform>()
            .Select(t => t.GetComponent<SpriteRenderer>()).Where(r => r).ToList();
        // Three path points give two segments.
        Assert.Equal(2, segments.Count);
        Vector2 a = MapPositionHelper.CaulculateTilePosBias(path[0]), b = MapPositionHelper.CaulculateTilePosBias(path[1]);
        // The first segment sits 40% of the way from a point 0.15 past a, along the line, to b.
        var first = segments.Single(s => Vector2.Distance((Vector2)s.transform.position, Vector2.Lerp(a + (b - a).normalized * 0.15f, b, 0.4f)) < 1e-4f);
        Assert.Equal(UnityEngine.Color.grey, first.color);
        Assert.Equal(UnityEngine.Color.grey, first.transform.Find("linearrow").GetComponent<SpriteRenderer>().color);
        // Exactly one segment is white and the other grey.
        Assert.Single(segments, s => s.color == UnityEngine.Color.white);

        var solidTemplate = new GameObject("solid").AddComponent<SpriteRenderer>();
        // The template gets a 4 x 4 sprite and a default material, which the solid line copies.
        solidTemplate.sprite = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
        solidTemplate.sharedMaterial = new Material(Shader.Find("Sprites/Default"));
        var solid = new Map.SolidLineObject(solidTemplate, 1);
        solid.CallCheck(new Vector2(0, 0), new Vector2(0, 10));
        var mesh = UnityEngine.Object.FindObjectsOfType<MeshFilter>().Single(f => f.name == "SolidLine").mesh;
        // The quad is 0.3 wide around x = 0 and runs the full 10 units from start to end.
        Assert.Equal(new[] { new Vector3(-0.15f, 0, 0), new Vector3(0.15f, 0, 0), new Vector3(-0.15f, 10, 0), new Vector3(0.15f, 10, 0) }, mesh.vertices);
        // u is the same at both ends of the line, and v runs from 0.5 at the start to 3 at the
        // end.
        Assert.Equal(new[] { new Vector2(0.5f, 0), new Vector2(0.5f, 1), new Vector2(3, 0), new Vector2(3, 1) }, mesh.uv);
        // Two triangles, (0, 2, 1) and (1, 2, 3), cover the quad.
        Assert.Equal(new[] { 0, 2, 1, 1, 2, 3 }, mesh.triangles);
    }

    [Fact]
    public void FrameAnimationsAndGroupKeyframesAdvanceOverFrames()
    {
        MapPlay.Start(out var manager);
        MapPlay.CameraOver(manager, new Vector2Int(30, 30));
        var carriage = new Map.FrameAnimObject("Army", "mache", new Vector2(1, -2));
        carriage.ChangeState("stand", 3);
        var element = (MapLayerElementAnimate)carriage.GraphicsEntity();
        // The resource name joins the object name, the state and the number given to ChangeState.
        Assert.Equal("mache/stand[3]", element.Resource.Name);
        Engine.Step(0.1f);
        // Time is read after one frame, so the next two 0.1 frames must add 0.2.
        float t0 = element.Time;
        Engine.Step(0.1f);
        Engine.Step(0.1f);
        Assert.Equal(t0 + 0.2f, element.Time, 3);
        // The element's matrix carries the placed position (1, -2) as its translation.
        Assert.Equal(1f, element.Trans.m03, 4);
        Assert.Equal(-2f, element.Trans.m13, 4);

        // A flag (group biaoji[1]) bobs 0.2 up at half of its one-second loop.
        var top = manager.GetLayer("TopEffect");
        var flag = (MapLayerElementGroup)top.Renderer.NewElement(top.GetRes("biaoji[1]"), new Vector2(5, -5));
        top.Renderer.ShowElement(flag);
        flag.Update(0.25f, Matrix4x4.identity, true);
        // -4.9 is 0.1 above the placed y of -5.
        Assert.Equal(-4.9f, flag.SubElements[0].Trans.m13, 3);
        flag.Update(2.5f, Matrix4x4.identity, true);
        // -4.8 is 0.2 above it.
        Assert.Equal(-4.8f, flag.SubElements[0].Trans.m13, 3);
    }

    [Fact]
    public void GPUAnimatorPlaysAClipAndBlendsFromThePreviousOne()
    {
        MapPlay.Start(out _, load: false);
        var go = new GameObject("unit");
        // The object is inactive while the clips and default clip are set, so the animator only
        // wakes once they are in place.
        go.SetActive(false);
        go.AddComponent<MeshRenderer>();
        var animator = go.AddComponent<GPUAnimator>();
        var still = new[] { Vector3.zero, Vector3.zero };
        var rots = new[] { Quaternion.identity, Quaternion.identity };
        animator.clips = new[]
        {
            new GPUAnimationClip(null, 0, 10, still, rots) { name = "stand", loop = true },
            new GPUAnimationClip(null, 10, 30, new[] { Vector3.zero, new Vector3(1, 0, 0), new Vector3(2, 0, 0) }, rots) { name = "run", loop = true },
        };
        animator.defaultClip = "stand";
        go.SetActive(true);

        for (int i = 0; i < 3; i++) Engine.Step(0.1f);
        Assert.Equal("stand", animator.CurrentClip.name);
        // Param0.x advances one per 0.1 frame: three frames of stand give 3.
        Assert.Equal(3f, animator.Param0.x, 3);

        animator.Play("run");
        Engine.Step(0.1f);
        Assert.Equal("run", animator.CurrentClip.name);
        // One frame into run, Param0 holds frame 11 (start 10 + 1) and the range 10 to 30.
        Assert.Equal(new Vector4(11, 10, 30, 0), Round(animator.Param0));
        // Param1.y holds the start frame of the previous clip, 0 for stand.
        Assert.Equal(0f, animator.Param1.y);          // still blending from "stand"
        // The blend weight has dropped to 0.8 after one frame.
        Assert.Equal(0.8f, animator.Param1.w, 3);
        // The transform follows run's second position, (1, 0, 0).
        Assert.Equal(1f, go.transform.localPosition.x, 3);

        for (int i = 0; i < 6; i++) Engine.Step(0.1f);
        // Once the blend ends, the previous clip is run, so Param1.y shows its start frame of 10.
        Assert.Equal(10f, animator.Param1.y);         // blend over: the previous clip is "run" too
        Assert.Equal(0f, animator.Param1.w, 3);

        animator.playClipName = "stand";              // named from outside (inspector or Lua)
        // A name set in playClipName takes effect on the next frame.
        Engine.Step(0.1f);
        Assert.Equal("stand", animator.CurrentClip.name);
    }

    /// <summary>
    /// Rounding to three decimals lets float results compare as exact Vector4 values.
    /// </summary>
    static Vector4 Round(Vector4 v) => new Vector4(Mathf.Round(v.x * 1000) / 1000, Mathf.Round(v.y * 1000) / 1000, Mathf.Round(v.z * 1000) / 1000, Mathf.Round(v.w * 1000) / 1000);
}
