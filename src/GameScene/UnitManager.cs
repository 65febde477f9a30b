/*
 * Keeps the client-side map state for grids and armies in static collections and turns it into
 * tiles, buildings and army markers once per frame. Callers push data in through ModifyArmy,
 * RemoveArmy and ModifyGridInfo. Army changes update Armies at once, but their keys are only
 * queued in ModifiedArmies and applied when OnUpdate drains the queue. Grid changes go straight
 * into GridInfos and mark the affected tiles dirty. OnUpdate then walks the visible tiles,
 * rebuilds the buildings and army groups of dirty tiles, updates every visible army render and
 * prunes unreferenced buildings. Initialize wires the viewport callback that releases tiles
 * leaving the view, and Reset and ResetArmies tear the state down and drop event subscribers.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Network;
using DRAVIREX;
using UnityEngine;



namespace GameScene
{
    public class UnitManager
    {
        public static Action<int> OnGridInfoUpdate;
        /// <summary>
        /// Raised from ModifyArmy(ulong) at most once per processed key, after the own-army and
        /// attack sets are updated; ResetArmies sets it and the other army events to null, so
        /// subscribers must register again after a reset.
        /// </summary>
        public static Action PlayerSelfArmiesChanged;
        public static Action AttackArmiesChanged;
        /// <summary>
        /// Receives the new Army on update, or the last rendered Army with its state forced to 0
        /// when the army has been removed.
        /// </summary>
        public static Action<Army> ArmyChanged;
        /// <summary>
        /// Raised only through TileChanged; unlike the army events it is not cleared by Reset or
        /// ResetArmies.
        /// </summary>
        public static Action<int, int> tileOwnerChanged;
        /// <summary>
        /// Compared with role_uid and target_uid to sort armies into PlayerSelfArmies and
        /// AttackSelfArmies; membership is decided only when a queued army key is processed, so a
        /// later change of this id does not reclassify armies already stored.
        /// </summary>
        public static ulong mainplayerid;



        /// <summary>
        /// OnUpdate returns at once while this is false, so queued army keys pile up in
        /// ModifiedArmies until it becomes true.
        /// </summary>
        public static bool ConfigLoaded = false;
        private static bool _show_armies = true;

        /// <summary>
        /// Setting the current value does nothing; a real change toggles the army layer's
        /// visibility, and turning it off also drops the current army selection.
        /// </summary>
        public static bool ShowArmies
        {
            get => _show_armies;
            set
            {
                if (_show_armies != value)
                {
                    _show_armies = value;
                    SceneManager.Instance.ArmyLayer.Visible = _show_armies;
                    if (!_show_armies)
                    {
                        SceneManager.Instance.ResetSelectArmy();
                    }
                }
            }
        }

        /// <summary>
        /// One TileGrid per grid key, created lazily by GetTile; the key is y * MapSize.x + x, so
        /// with a map width of 100 the grid (5, 2) has key 205.
        /// </summary>
        private static readonly Dictionary<int, TileGrid> maptiles =
            new Dictionary<int, TileGrid>();

        /// <summary>
        /// Grid data by grid key. All reference grids of a building point at the same GridInfo
        /// instance as its center, and an entry can hold null, which UpdateGrid answers by asking
        /// MapLayerManager to initialise that grid again.
        /// </summary>
        private static readonly ConcurrentDictionary<int, GridInfo> GridInfos =
            new ConcurrentDictionary<int, GridInfo>();

        private static readonly ConcurrentQueue<int> ModifiedGrids =
            new ConcurrentQueue<int>();

        /// <summary>
        /// Latest Army data by key; tiles, renders and the own and attack sets catch up only when
        /// OnUpdate processes the queued key.
        /// </summary>
        private static readonly ConcurrentDictionary<ulong, Army> Armies =
            new ConcurrentDictionary<ulong, Army>();

        /// <summary>
        /// Keys of armies added, changed or removed since the last OnUpdate; a key can be queued
        /// more than once and each entry is then processed against whatever Armies holds at that
        /// moment.
        /// </summary>
        private static readonly ConcurrentQueue<ulong> ModifiedArmies =
            new ConcurrentQueue<ulong>();

        /// <summary>
        /// Grid key on whose TileGrid each army is currently registered, so ExchangeArmyGrid can
        /// take it off the old tile when it moves or disappears.
        /// </summary>
        private static readonly Dictionary<ulong, int> ArmyGridMap =
            new Dictionary<ulong, int>();

        /// <summary>
        /// Armies owned by mainplayerid; the next set holds armies whose target is mainplayerid.
        /// Both hold keys only, and the getters skip keys whose Army is no longer in Armies.
        /// </summary>
        private static readonly HashSet<ulong> PlayerSelfArmies =
            new HashSet<ulong>();
        private static readonly HashSet<ulong> AttackSelfArmies =
            new HashSet<ulong>();

        /// <summary>
        /// Building renderers keyed by the center grid key of their GridInfo; UpdateAllBuilding
        /// destroys and removes entries whose RefCount is not above 0.
        /// </summary>
        private static readonly Dictionary<int, Building> VisibleBuildings
            = new Dictionary<int, Building>();

        /// <summary>
        /// One ArmyRender per army key, created on demand by GetOrCreateArmyRender and destroyed
        /// when ModifyArmy(ulong) finds the army gone.
        /// </summary>
        private static readonly Dictionary<ulong, ArmyRender> RenderArmies
            = new Dictionary<ulong, ArmyRender>();

        private static bool hasInitialized = false;

        public static void Initialize()
        {
            PoolManager.Initialize();
            // Without this hook, tiles that scroll out of view are never reset or removed from
            // maptiles.
            MapLayerManager.Instance.ViewPortChanged = ViewPortChanged;
        }

        /// <summary>
        /// Tiles are reset before maptiles is cleared, and ResetArmies runs while GridInfos is
        /// still filled, because it walks GridInfos to dirty tiles; GridInfos is cleared only
        /// afterwards.
        /// </summary>
        public static void Reset()
        {
            foreach (var tile in maptiles.Values)
            {
                tile.Reset();
            }

            maptiles.Clear();


            while (ModifiedGrids.TryDequeue(out var key))
            {
            }

            OnGridInfoUpdate = null;
            ResetArmies();
            GridInfos.Clear();
            PoolManager.Reset();
        }

        /// <summary>
        /// Destroys every building and army render, sets the GridInfos entries reached below to
        /// null while keeping their keys, detaches every army from its tile, then clears all army
        /// bookkeeping and the army event subscribers.
        /// </summary>
        public static void ResetArmies()
        {
            foreach (var build in VisibleBuildings)
            {
                build.Value.Destroy();
            }

            VisibleBuildings.Clear();


            foreach (var item in RenderArmies)
            {
                item.Value.Destroy();
            }

            RenderArmies.Clear();

            //重置grid对army的引用
            foreach (var g in GridInfos.Values)
            {
                if (g == null)
                    continue;
                // The key comes from g.pos, which for an instance shared by a building's reference
                // grids is the building's center, so the center entry is the one nulled and its
                // tile dirtied; ConcurrentDictionary allows writing while its Values are
                // enumerated.
                var gridKey = GridInfoMethods.SGetKey(g.pos.x, g.pos.y);
                GetTile(gridKey)?.SetGridDirty();
                GridInfos[gridKey] = null;
            }

            //重置对army的引用
            foreach (var armies in Armies)
            {
                // Armies and ArmyGridMap must still be filled here so each army can be removed
                // from the tile it was registered on; both are cleared only after this loop.
                var key = armies.Value.army_uid;
                if (ArmyGridMap.TryGetValue(key, out var gridKey))
                {
                    GetTile(gridKey)?.RemoveArmy(key);
                }
            }

            while (ModifiedArmies.TryDequeue(out var key))
            {
            }

            Armies.Clear();
            ArmyGridMap.Clear();
            PlayerSelfArmies.Clear();
            AttackSelfArmies.Clear();
            PlayerSelfArmiesChanged = null;
            AttackArmiesChanged = null;
            ArmyChanged = null;
            // Goes through the setter, so an army layer hidden earlier is shown again; if the flag
            // is already true nothing happens.
            ShowArmies = true;
        }

        /// <summary>
        /// No range check is done here: any coordinates produce a key and, on first access, a new
        /// TileGrid; GetTileSafe adds the range check.
        /// </summary>
        public static TileGrid GetTile(int x, int y)
        {
            int gridKey = y * DRAVIREX.MapPositionHelper.MapSize.x + x;
            if (!maptiles.ContainsKey(gridKey))
                maptiles.Add(gridKey, new TileGrid(gridKey));
            return maptiles[gridKey];
        }

        /// <summary>
        /// Only forwards the coordinates to tileOwnerChanged subscribers; no tile state changes
        /// here.
        /// </summary>
        public static void TileChanged(int x, int y)
        {
            tileOwnerChanged?.Invoke(x, y);
        }

        public static TileGrid GetTileSafe(int x, int y)
        {
            if (x < 0 || y < 0 ||
                x >= DRAVIREX.MapPositionHelper.MapSize.x || y >= DRAVIREX.MapPositionHelper.MapSize.y)
                return null;
            return GetTile(x, y);
        }

        /// <summary>
        /// Returns null for keys outside 0 .. MapSize.x * MapSize.y - 1 without creating a tile,
        /// which is why most callers use the null-conditional operator on the result.
        /// </summary>
        public static TileGrid GetTile(int key)
        {
            if (key < 0 || key >= DRAVIREX.MapPositionHelper.MapSize.x * DRAVIREX.MapPositionHelper.MapSize.y)
            {
                return null;
            }

            if (!maptiles.ContainsKey(key))
            {
                maptiles.Add(key, new TileGrid(key));
            }

            return maptiles[key];
        }

        /// <summary>
        /// 用于外部直接修改的情况
        /// </summary>
        /// <param name="info"></param>
        public static void ModifyArmy(Army info, bool bNotify = true)
        {
            // Replaces the stored Army immediately but defers every tile, render and list update
            // to OnUpdate by queueing the key.
            var modifyKey = info.GetKey();
            ulong target_uid = 0;
            Armies.AddOrUpdate(modifyKey, info,
                (_k, _old) =>
                {
                    if (_old != null)
                        target_uid = _old.target_uid;
                    return info;
                });
            ModifiedArmies.Enqueue(modifyKey);
        }

        /// <summary>
        /// Applies one queued key. If the army still exists it is moved to the grid of its
        /// current_pos, classified against mainplayerid, announced and rendered; otherwise it is
        /// taken off its grid and its render is destroyed. The two list events fire at most once
        /// per call, after all bookkeeping.
        /// </summary>
        private static void ModifyArmy(ulong modifyKey)
        {
            bool needRefreshSelfArmies = false;
            bool needRefreshAttackArmies = false;
            int frameCount = Time.frameCount;
            var serverMillseconds = GameConnection.Instance().GetServerMillSeconds();
            //有可能是被add，也可能被目标或者本身更新
            if (Armies.TryGetValue(modifyKey, out var info))
            {
                // Moving the army between tiles first keeps ArmyGridMap consistent before any
                // listener runs.
                ExchangeArmyGrid(modifyKey, GridInfoMethods.SGetKey2(info.current_pos), info);
                // An army owned by the main player never reaches the attack checks. For any other
                // army, target_uid decides whether it is added to or removed from
                // AttackSelfArmies, so an army that turns to another target leaves the set, and
                // AttackArmiesChanged fires on every such update.
                if (info.role_uid == mainplayerid)
                {
                    PlayerSelfArmies.Add(modifyKey);
                    needRefreshSelfArmies = true;
                }
                else if (info.target_uid == mainplayerid)
                {
                    AttackSelfArmies.Add(modifyKey);
                    needRefreshAttackArmies = true;
                }
                else if (info.target_uid != mainplayerid)
                {
                    AttackSelfArmies.Remove(modifyKey);
                    needRefreshAttackArmies = true;
                }

                if (ArmyChanged != null)
                    ArmyChanged(info);
                ShowSingleArmyRender(info, true, serverMillseconds, frameCount);
                // When this army is the focused one, selecting it again refreshes the selection
                // with the new data.
                if (SceneManager.Instance.IsFocuseArmy(modifyKey))
                {
                    SceneManager.Instance.SelectArmy(info, true);
                }
            }
            else
            {
                // A grid key of -1 detaches the army from its old tile and deletes its ArmyGridMap
                // entry.
                ExchangeArmyGrid(modifyKey, -1, null);
                // The Army is already gone from Armies, so cleanup uses the render's last info; an
                // army that never got a render raises no event and leaves the own and attack sets
                // untouched.
                if (RenderArmies.TryGetValue(modifyKey, out var render))
                {
                    render.Destroy();
                    RenderArmies.Remove(modifyKey);
                    if (render.info.role_uid == mainplayerid)
                    {
                        PlayerSelfArmies.Remove(modifyKey);
                        needRefreshSelfArmies = true;
                    }
                    else if (render.info.target_uid == mainplayerid)
                    {
                        AttackSelfArmies.Remove(modifyKey);
                        needRefreshAttackArmies = true;
                    }

                    // Listeners receive the last known Army with state set to 0 rather than null.
                    render.info.state = 0;
                    ArmyChanged?.Invoke(render.info);
                }
            }

            if (needRefreshSelfArmies && PlayerSelfArmiesChanged != null)
            {
                PlayerSelfArmiesChanged();
            }

            if (needRefreshAttackArmies && AttackArmiesChanged != null)
            {
                AttackArmiesChanged();
            }
        }

        /// <summary>
        /// The data is dropped at once; OnUpdate later finds the queued key missing from Armies and
        /// removes the army from its tile and render.
        /// </summary>
        public static void RemoveArmy(ulong key)
        {
            Armies.TryRemove(key, out _);
            //通知地块消除相应的army，
            ModifiedArmies.Enqueue(key);
        }

        /// <summary>
        /// Unlike ResetArmies this removes the keys themselves and dirties no tile, so tiles keep
        /// their current drawing until something else marks them dirty.
        /// </summary>
        public static void ClearGridInfos()
        {
            GridInfos.Clear();
        }

        /// <summary>
        /// Coordinates outside the map are ignored through GetTileSafe.
        /// </summary>
        public static void SetGridMapColor(int x, int y, byte color)
        {
            var tile = GetTileSafe(x, y);
            if (tile != null)
                tile.SetMapColor(color);
        }

        public static void SetGridSign(int x, int y, bool bGeren, bool bMeng)
        {
            var tile = GetTileSafe(x, y);
            if (tile != null)
                tile.SetSign(bGeren, bMeng);
        }

        /// <summary>
        /// 判断一个角是否是矩形的上下角
        /// </summary>
        /// <param name="grids">矩阵</param>
        /// <param name="point">坐标点</param>
        /// <returns>是否是上角</returns>
        public static bool IsGetCornerPosY(Vector2Int[] grids, Vector2Int point)
        {
            //minY 矩阵底点，maxY 矩阵高点，minX 矩阵左点，maxX 矩阵右点
            int minY = grids[0].y, maxY = grids[0].y, minX = grids[0].x,
                maxX = grids[0].x;

            // Finds the bounding box of all points; grids must hold at least one point because
            // grids[0] seeds the minimum and maximum.
            for (int i = 0; i < grids.Length; i++)
            {
                minY = Mathf.Min(minY, grids[i].y);
                maxY = Mathf.Max(maxY, grids[i].y);

                minX = Mathf.Min(minX, grids[i].x);
                maxX = Mathf.Max(maxX, grids[i].x);
            }

            // True when point lies on any of the four bounding-box corners. For points (2,3),
            // (4,3), (2,5), (4,5) the corners are (2,3), (2,5), (4,5), (4,3), so (4,5) returns
            // true and (3,5) false.
            if ((point.x == minX && point.y == minY) ||
                (point.x == minX && point.y == maxY) ||
                (point.x == maxX && point.y == maxY) ||
                (point.x == maxX && point.y == minY))
                return true;
            return false;
        }

        /// <summary>
        /// Stores a grid update under its center key, first unlinking the previous building's
        /// reference grids and then pointing every new reference grid at the same instance; the
        /// center and every touched grid are marked dirty so they redraw in the next OnUpdate.
        /// </summary>
        public static void ModifyGridInfo(GridInfo info)
        {
            GridInfo oldGridInfo = null;
            var centerKey = GridInfoMethods.SGetKey(info.pos.x, info.pos.y);
            // ConcurrentDictionary may call this update delegate more than once under contention;
            // its only effects are on info and oldGridInfo.
            GridInfos.AddOrUpdate(centerKey,
                info, (_key, oldInfo) =>
                {
                    if (oldInfo != null && oldInfo.buildInfo != null)
                    {
                        // An old entry of type 0 is not kept as the previous building, so its
                        // reference grids are not unlinked below.
                        oldGridInfo = oldInfo.type == 0 ? null : oldInfo;
                        // An old entry of type 4 whose NpcCityType is not 9 keeps its building:
                        // the new info takes over position, type, resID, building fields and, when
                        // its own is empty, the name. If the new resType is 100 the grid only
                        // keeps the position and becomes type 0.
                        if (oldInfo.type == 4 &&
                            (int)oldInfo.NpcCityType != 9)
                        {
                            //无法删除数据。因为玩家可能在怪物巢穴附近，地图上还需显示。
                            //但是需要把迷雾去掉。
                            info.pos = oldInfo.pos;
                            if (info.resType == 100)
                            {
                                info.type = 0;
                                return info;
                            }

                            if (info.buildInfo == null)
                                info.buildInfo = new BuildInfo();
                            info.type = oldInfo.type;
                            info.resID = oldInfo.resID;
                            info.buildInfo.buildingID = oldInfo.buildInfo.buildingID;
                            info.buildInfo.level = oldInfo.buildInfo.level;
                            info.buildInfo.maxDurable = oldInfo.buildInfo.maxDurable;
                            info.buildInfo.refGrids = oldInfo.buildInfo.refGrids;
                            info.buildInfo.garrisonGrids = oldInfo.buildInfo.garrisonGrids;
                            info.buildInfo.curDurable = oldInfo.buildInfo.curDurable;
                            info.NpcCityType = oldInfo.NpcCityType;
                            // CityType copies type here; UpdateGrid hides a building whose type is
                            // non-zero while CityType is 0.
                            info.CityType = info.type;

                            if (string.IsNullOrEmpty(info.buildInfo.name))
                            {
                                info.buildInfo.name = oldInfo.buildInfo.name;
                            }
                        }
                    }

                    return info;
                });

            // Collects the tile keys to dirty once both passes are done; a key queued twice only
            // dirties its tile twice.
            var dirties = new ConcurrentQueue<int>();
            // Old reference grids are unlinked only when the old info belonged to this same
            // center; each of them except the center is set to null and recoloured 0, and a grid
            // shared by the old and new building is filled again by the next loop.
            if (oldGridInfo != null &&
                oldGridInfo.buildInfo != null &&
                oldGridInfo.centerKey == centerKey &&
                oldGridInfo.buildInfo.refGrids != null &&
                oldGridInfo.buildInfo.refGrids.Length > 0)
            {
                foreach (var grid in oldGridInfo.buildInfo.refGrids)
                {
                    int gridKey = GridInfoMethods.SGetKey(grid.x, grid.y);
                    if (gridKey != oldGridInfo.centerKey)
                    {
                        GridInfos[gridKey] = null;
                        dirties.Enqueue(gridKey);
                        SetGridMapColor(grid.x, grid.y, 0);
                    }
                }
            }

            if (info.buildInfo != null &&
                info.buildInfo.refGrids != null && info.buildInfo.refGrids.Length > 0)
            {
                foreach (var grid in info.buildInfo.refGrids)
                {
                    int gridKey = GridInfoMethods.SGetKey(grid.x, grid.y);
                    if (gridKey != centerKey)
                    {
                        // Every reference grid gets the same instance, so setting centerKey
                        // through it sets info.centerKey. A building at key 205 with reference
                        // grids 205, 206 and 305 is stored under all three keys, and 206 and 305
                        // take its map colour.
                        GridInfos[gridKey] = info;
                        GridInfos[gridKey].centerKey = centerKey;
                        dirties.Enqueue(gridKey);
                        SetGridMapColor(grid.x, grid.y, info.mapColor);
                    }
                }
            }
            //也能放到UIGrid里面。
            dirties.Enqueue(centerKey);
            // The center's colour is refreshed even when the building has no reference grids.
            SetGridMapColor(info.pos.x, info.pos.y, info.mapColor);
            //如果不置脏，会用上之前引用格子的数据。
            while (dirties.TryDequeue(out var key))
            {
                var tile = GetTile(key);
                tile?.SetGridDirty();
            }
        }

        /// <summary>
        /// True when pos is one of the grids CalcPlayerRefGrid returns for cityPos, other than
        /// cityPos itself; passing cityPos as pos returns false.
        /// </summary>
        public static bool IsRefGrids(Vector2Int cityPos, Vector2Int pos)
        {
            Vector2Int[] RefGrid = GridInfoMethods.CalcPlayerRefGrid(cityPos);
            for (int i = 0; i < RefGrid.Length; i++)
            {
                if (!RefGrid[i].Equals(cityPos) && RefGrid[i].Equals(pos))
                    return true;
            }

            return false;
        }
        public static void ServerGridHandle(Dictionary<int, MapInfo.map_grid> serverInfo)
        {

        }

        /// <summary>
        /// A missing key is left alone; an entry that is null or has a type other than 1 or 4 is
        /// removed, while types 1 and 4 stay.
        /// </summary>
        public static void RemoveGridInfo(int x, int y)
        {
            int gridKey = GridInfoMethods.SGetKey(x, y);
            if (GetGridInfo(gridKey, out var info))
            {
                if (info == null || (info.type != 1 &&
                                     info.type != 4))
                {
                    //不能删除，boss得一直存在。
                    //不删除，怪物巢穴地图上才能显示。
                    GridInfos.TryRemove(gridKey, out _);
                }
            }
        }

        public static bool GetGridInfo(int key, out GridInfo info)
        {
            return GridInfos.TryGetValue(key, out info);
        }

        public static bool GetGridBuildInfo(int key, out GridInfo info)
        {
            return GetGridInfo(key, out info);
        }

        /// <summary>
        /// Goes through GetGridBuildInfo, which is the same lookup as GetGridInfo; true can come
        /// back with a null info, so callers check both.
        /// </summary>
        public static bool GetGridInfoBy(int x, int y, out GridInfo info)
        {
            return GetGridBuildInfo(GridInfoMethods.SGetKey(x, y), out info);
        }

        public static bool GetArmyInfo(ulong id, out Army info)
        {
            return Armies.TryGetValue(id, out info);
        }

        /// <summary>
        /// Reports the key recorded by ExchangeArmyGrid, which lags the Army's current_pos until
        /// OnUpdate processes its queued change.
        /// </summary>
        public static bool GetArmyGrid(ulong key, out int ret)
        {
            return ArmyGridMap.TryGetValue(key, out ret);
        }

        /// <summary>
        /// A negative newGridKey only detaches. When the army stays on the same grid it is added to
        /// that tile again with the new info. Moving from 205 to 206 removes it from tile 205, adds
        /// it to tile 206 and records 206.
        /// </summary>
        public static void ExchangeArmyGrid(ulong armyKey, int newGridKey, Army info)
        {
            if (ArmyGridMap.TryGetValue(armyKey, out var curGridKey))
            {
                //已经存在则从原先的grid移除
                if (curGridKey != newGridKey)
                {
                    GetTile(curGridKey)?.RemoveArmy(armyKey);
                    // The map entry is removed only on detach; on a real move it is overwritten
                    // below.
                    if (newGridKey < 0)
                    {
                        ArmyGridMap.Remove(armyKey);
                    }
                }
            }

            //添加新的
            if (newGridKey >= 0)
            {
                GetTile(newGridKey)?.AddArmy(info);
                ArmyGridMap[armyKey] = newGridKey;
            }
        }

        /// <summary>
        /// Coordinates outside the map also return 0.
        /// </summary>
        public static byte GetGridColor(int x, int y)
        {
            var tile = GetTileSafe(x, y);
            if (tile == null)
            {
                return 0;
            }

            return tile.mapColor;
        }

        //行军线，不止只有走一步的
        private static Map.SolidLineObject
            CreateMarchLine(byte mapColor, Vector2 start, Vector2 dest)
        {
            // Colour indexes from 12 up create no line, and the caller gets null.
            if (mapColor < 0 || mapColor >= 12)
            {
                return null;
            }

            var line = new Map.SolidLineObject(SceneManager.GetSolidLine(mapColor), mapColor);
            line.SetVisible(true);
            line.CallCheck(start, dest);
            return line;
        }

        //剪辑行军线，不划出屏幕外。
        private static Bounds screenBounds;
        /// <summary>
        /// Reuses obj where it can: the line is recreated when its colour differs, updated and
        /// shown when the ray from from towards to hits the screen bounds set in OnUpdate, and
        /// hidden otherwise. Callers must keep the returned object, since it can differ from obj or
        /// be null.
        /// </summary>
        public static Map.SolidLineObject DrawLineFrom(byte color, Map.SolidLineObject obj, Vector3 from,
            Vector3 to)
        {
            var ray = new Ray(from, (to - from));
            if (screenBounds.IntersectRay(ray))
            {
                if (obj != null && obj.mapColor != color)
                {
                    obj.Destroy();
                    obj = null;
                }

                if (obj == null)
                {
                    obj = CreateMarchLine(color, from, to);
                }
                else
                {
                    obj.CallCheck(from, to);
                    obj.SetVisible();
                }
            }
            else
            {
                if (obj != null)
                    obj.SetVisible(false);
            }

            return obj;
        }

        /// <summary>
        /// For each tile key leaving the view, the tile's building is hidden, the tile is reset and
        /// dropped, and its GridInfo is removed unless RemoveGridInfo keeps it. GetTile adds an
        /// in-range key to maptiles before the indexer and Remove use it.
        /// </summary>
        private static void ViewPortChanged(HashSet<int> disappears, List<int> tiles)
        {
            foreach (var key in disappears)
            {
                //销毁该格子及上面的建筑
                var tile = GetTile(key);
                if (tile != null && tile.buildingKey >= 0)
                {
                    if (VisibleBuildings.TryGetValue(tile.buildingKey, out var building))
                    {
                        building.SetVisible(false);
                    }

                    // The Building itself stays in VisibleBuildings; UpdateAllBuilding destroys it
                    // only once its RefCount is not above 0.
                    tile.buildingKey = -1;
                }

                maptiles[key].Reset();
                var pos = GridInfoMethods.GetLocation(key);
                RemoveGridInfo(pos.x, pos.y);
                maptiles.Remove(key);
            }
        }

        /// <summary>
        /// Needs both a non-null entry and building data; recovery or removal times alone do not
        /// count here, although UpdateGrid draws a building for them.
        /// </summary>
        public static bool TileHasBuilding(TileGrid tile)
        {
            return GetGridInfo(tile.gridKey, out var ginfo) &&
                   ginfo != null && ginfo.buildInfo != null;
        }

        /// <summary>
        /// Redraws one dirty tile. When the grid's info has building data or a recovery or removal
        /// end time, the Building for the info's center is created or reused and shown; otherwise
        /// that Building is hidden. A null entry asks MapLayerManager to rebuild the info, a
        /// missing entry skips the building part, and the ground is always redrawn.
        /// </summary>
        private static void UpdateGrid(TileGrid tile, long serverTime, int frame)
        {
            if (GetGridInfo(tile.gridKey, out var info))
            {
                if (info != null)
                {
                    //有grid的信息
                    var key = GridInfoMethods.SGetKey(info.pos.x, info.pos.y);
                    if (info.recoveryEndTime != 0 || info.removeEndTime != 0 || info.buildInfo != null)
                    {
                        //有建筑
                        if (!VisibleBuildings.TryGetValue(key, out var building))
                        {
                            building = new Building();
                            VisibleBuildings[key] = building;
                        }

                        building.SetGridInfo(info);
                        building.SetVisible(true);

                        // The building is shown first and then hidden again when type is non-zero
                        // but CityType is 0.
                        if (info.type != 0 && info.CityType == 0)
                        {
                            //避免自已的城市和别人的城市重合的情况。
                            building.SetVisible(false);
                        }
                        else if (tile.buildingKey >= 0 && tile.buildingKey != key)
                        {
                            //很可能是被占但上次的没销毁,理论上不会发生。
                            if (VisibleBuildings.TryGetValue(tile.buildingKey, out var _old))
                            {
                                _old.SetVisible(false);
                            }
                        }

                        tile.buildingKey = key;
                    }
                    else
                    {
                        if (VisibleBuildings.TryGetValue(key, out var building))
                        {
                            building.SetVisible(false);
                        }
                    }
                }
                else
                {
                    MapLayerManager.Instance.InitGridInfo(tile.gridKey);
                }
            }

            //刷新地表
            tile.RenderGrid(serverTime, frame);
        }

        /// <summary>
        /// Keys to delete are buffered because a Dictionary cannot be changed while it is being
        /// enumerated.
        /// </summary>
        private static readonly ArrayPool<int> willRemoveKeys = new ArrayPool<int>(100);

        private static void UpdateAllBuilding(long serverTime)
        {
            willRemoveKeys.Clear();
            foreach (var kv in VisibleBuildings)
            {
                if (kv.Value.RefCount > 0)
                {
                    kv.Value.Update(serverTime);
                }
                else
                {
                    kv.Value.Destroy();
                    willRemoveKeys.Add(kv.Key);
                }
            }

            for (int i = 0; i < willRemoveKeys.Count; i++)
            {
                VisibleBuildings.Remove(willRemoveKeys[i]);
            }
        }

        //重新获取分组信息
        private static readonly ArrayPool<Army> moveingArmies = new ArrayPool<Army>(100);
        private static readonly ArrayPool<Army> zhuShouArmies = new ArrayPool<Army>(100);
        private static readonly ArrayPool<Army> battleArmies = new ArrayPool<Army>(2);

        private static readonly ArrayPool<Army> otherArmies = new ArrayPool<Army>(100);

        /// <summary>
        /// Fills the four shared pools from the tile's armies: moving ones per
        /// ArmyMethods.isMoveing, state 3, state 7, and all others, checked in that order so each
        /// army lands in one pool only. GetArmiesAt reuses otherArmies, so the two must not
        /// interleave.
        /// </summary>
        private static void GroupGrid(TileGrid grid)
        {
            moveingArmies.Clear();
            battleArmies.Clear();
            zhuShouArmies.Clear();
            otherArmies.Clear();
            if (grid.armies != null)
            {
                foreach (var kv in grid.armies)
                {
                    var army = kv.Value;
                    if (ArmyMethods.isMoveing(army.state))
                    {
                        moveingArmies.Add(army);
                    }
                    else if (army.state == 3)
                    {
                        battleArmies.Add(army);
                    }
                    else if (army.state == 7)
                    {
                        zhuShouArmies.Add(army);
                    }
                    else
                    {
                        otherArmies.Add(army);
                    }
                }
            }
        }

        /// <summary>
        /// 找到对应id的render，如果没有则创建并保存
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private static ArmyRender GetOrCreateArmyRender(ulong id)
        {
            if (!RenderArmies.TryGetValue(id, out var render))
            {
                render = new ArmyRender();
                RenderArmies[id] = render;
            }

            return render;
        }

        /// <summary>
        /// 显示箭头端点在当前grid上的army，不显示起点
        /// </summary>
        /// <param name="armies"></param>
        private static void ShowArmyRender(ArrayPool<Army> armies, bool isMoveing, long serverTime, int frame
        )
        {
            // Each render gets end 0 and is shown with its second flag true; its position is
            // refreshed later by UpdateArmies, which updates every visible render whose
            // updateFrame is not the current frame.
            for (int i = 0; i < armies.Count; i++)
            {
                var render = GetOrCreateArmyRender(armies[i].GetKey());
                render.SetInfo(armies[i], 0);
                render.SetVisible(true, true);
            }
        }

        /// <summary>
        /// ModifyArmy(ulong) always passes true for isMoveing, and the render is updated before it
        /// is shown.
        /// </summary>
        private static void ShowSingleArmyRender(Army army, bool isMoveing, long serverTime, int frame)
        {
            var render = GetOrCreateArmyRender(army.GetKey());
            render.SetInfo(army, 0);
            render.OnUpdate(isMoveing, serverTime, frame);
            render.SetVisible(true, true);
        }

        /// <summary>
        /// 隐藏特定的几支部队，指定一个起点
        /// </summary>
        /// <param name="armies">要隐藏的部队</param>
        /// <param name="start">起始位置</param>
        private static void HideArmies(ArrayPool<Army> armies, int start = 0)
        {
            // Renders missing from RenderArmies are skipped; start lets ShowArmiesAsGroup leave
            // its first entry visible.
            for (int i = start; i < armies.Count; i++)
            {
                var k = armies[i].GetKey();
                if (RenderArmies.TryGetValue(k, out var renderer))
                {
                    renderer.SetVisible(false, true);
                }
            }
        }

        /// <summary>
        /// 当多个army停留在同一grid时，应该以列表形式展现，计算逻辑
        /// 正在移动的必须独立展现
        /// 正在战斗的暂时只展现第一支，仅显示箭头，不显示起点
        /// </summary>
        /// <param name="armies"></param>
        private static void ShowArmiesAsGroup(ArrayPool<Army> armies, long serverTime, int frame,
            int end
        )
        {
            // Every army in the group is updated, but only index 0 passes true as the second
            // SetVisible argument, and HideArmies then hides index 1 onwards; with three state 3
            // armies only the first stays visible. end is the tile's total army count.
            var count = armies.Count;
            for (int i = 0; i < count; i++)
            {
                //以最后的为准，视口内/视口外先不考虑。
                //节点的箭头只能有一个，其他的要全部清掉。
                var render = GetOrCreateArmyRender(armies[i].GetKey());
                render.SetInfo(armies[i], end);
                //根据服务器时间刷新位置
                render.OnUpdate(false, serverTime, frame);
                render.SetVisible(true, (i < 1));
            }

            //隐藏第一支之后的几支
            HideArmies(armies, 1);
        }

        /// <summary>
        /// 给出的摆放逻辑
        /// 正在移动的
        /// 驻扎的
        ///     战斗中的
        ///     助中的
        /// 其他状态的
        /// </summary>
        /// <param name="tile"></param>
        private static void UpdateGridArmies(TileGrid tile, long serverTime, int frame)
        {
            GroupGrid(tile);
            ShowArmyRender(moveingArmies, true, serverTime, frame);
            if (battleArmies.Count > 0)
            {
                ShowArmiesAsGroup(battleArmies, serverTime, frame,
                    tile != null && tile.armies != null ? tile.armies.Count : 0);
                HideArmies(zhuShouArmies);
                HideArmies(otherArmies);
            }
            else if (zhuShouArmies.Count > 0)
            {
                ShowArmiesAsGroup(zhuShouArmies, serverTime, frame,
                    tile != null && tile.armies != null ? tile.armies.Count : 0);
                HideArmies(otherArmies);
            }
            else
            {
                ShowArmiesAsGroup(otherArmies, serverTime, frame,
                    tile != null && tile.armies != null ? tile.armies.Count : 0);
            }

            moveingArmies.FullClear();
            zhuShouArmies.FullClear();
            otherArmies.FullClear();
            battleArmies.FullClear();
        }

        /// <summary>
        /// Order matters: queued army changes are applied first so tiles and renders see current
        /// data, screenBounds is refreshed for line clipping, every visible tile is handled, then
        /// all renders and buildings are updated before PoolManager's temporaries are cleared.
        /// </summary>
        public static void OnUpdate()
        {
            var visibleGrids = MapLayerManager.Instance.VisibleTiles;
            if (!ConfigLoaded || visibleGrids == null)
                return;
            int frame = Time.frameCount;
            long serverTime = GameConnection.Instance().GetServerMillSeconds();

            while (ModifiedArmies.TryDequeue(out var key))
            {
                ModifyArmy(key);
            }

            //很巧妙的办法
            var r = MapLayerManager.Instance.ScreenArea;
            // A depth of 1 gives the flat screen rectangle a volume that Bounds.IntersectRay can
            // hit.
            screenBounds = new Bounds(r.center, new Vector3(r.size.x, r.size.y, 1));


            foreach (var key in visibleGrids)
            {
                var tile = GetTile(key);
                // A dirty tile whose config type exceeds 2000 reads CacheData entry type minus
                // 1000, so 2105 reads 1105. When that entry's Type field is "106" and the grid has
                // a non-null info not of type 4, the info gets the resource data, and one without
                // building data also gets a BuildInfo, type 3 and the resource level.
                if (tile.isGridDirty())
                {
                    var cfg = SceneManager.Instance.GetGridConfig(key);
                    if (cfg.type > 2000)
                    {
                        var lua = CacheData.GetResAddr(cfg.type - 1000);
                        if (lua != null)
                        {
                            var kind = lua.Get<int, string>((int)ResAddrField.Type);
                            if (kind == "106")
                            {
                                ResAddrInfo resAddrInfo = new ResAddrInfo();
                                resAddrInfo.ConvertLuaTable(lua);
                                if (GetGridInfo(tile.gridKey, out var curInfo) &&
                                    curInfo != null &&
                                    curInfo.type != 4)
                                {
                                    if (curInfo != null)
                                    {
                                        curInfo.resInfo = resAddrInfo;
                                        if (curInfo.buildInfo == null)
                                        {
                                            curInfo.buildInfo = new BuildInfo();
                                            curInfo.type = 3;
                                            curInfo.buildInfo.level = resAddrInfo.Level;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    UpdateGrid(tile, serverTime, frame);
                }

                // Army grouping runs separately from the ground redraw and only when the tile's
                // armies are dirty; CheckTarget runs for every visible tile in every frame.
                if (tile.isArmyDirty())
                {
                    UpdateGridArmies(tile, serverTime, frame);
                }

                tile.CheckTarget(frame);
            }

            UpdateArmies();
            UpdateAllBuilding(serverTime);
            PoolManager.ClearAllTemps();
        }

        private static readonly ArrayPool<ulong> CurrentFrameRemovedArmies = new ArrayPool<ulong>(10);

        private static readonly ArrayPool<Army> TempArmiesList = new ArrayPool<Army>(10);

        /// <summary>
        /// Updates each visible render at most once per frame and draws march lines for moving
        /// armies; hidden renders are skipped. Keys in CurrentFrameRemovedArmies are removed after
        /// the loop because RenderArmies cannot change during enumeration.
        /// </summary>
        public static void UpdateArmies()
        {
            int frame = Time.frameCount;
            long serverTime = GameConnection.Instance().GetServerMillSeconds();
            CurrentFrameRemovedArmies.Clear();

            foreach (var kv in RenderArmies)
            {
                if (kv.Value != null && kv.Value.Visible)
                {
                    var isMoveing = ArmyMethods.isMoveing(kv.Value.info.state);
                    if (kv.Value.updateFrame != frame)
                    {
                        //避免别被刷新两次。
                        kv.Value.OnUpdate(isMoveing, serverTime, frame);
                    }

                    //绘制行军路线
                    if (isMoveing)
                    {
                        kv.Value.DrawMoveLine(frame);
                    }
                }
            }

            for (int i = 0; i < CurrentFrameRemovedArmies.Count; i++)
            {
                RenderArmies.Remove(CurrentFrameRemovedArmies[i]);
            }
        }


        /// <summary>
        /// Returns every army on the tile at (x, y), with the main player's last-listed army
        /// swapped to index 0, and sets moving to the moving army whose render is nearest the
        /// screen point in world space. A tile outside the map or without armies gives an empty
        /// result and a null moving.
        /// </summary>
        public static Army[] GetArmiesAt(int x, int y, Vector2 input, out Army moving)
        {
            moving = null;
            float distance = -1;
            Vector2 m = MapPositionHelper.ScreenPosToWorldPos(input, new Vector2(Screen.width, Screen.height));
            otherArmies.FullClear();
            var tile = GetTileSafe(x, y);
            if (tile != null && tile.armies != null)
            {
                int index = 0;
                foreach (var kv in tile.armies)
                {
                    var army = kv.Value;
                    otherArmies.Add(army);
                    if (army.role_uid == mainplayerid)
                    {
                        index = otherArmies.Count - 1;
                    }

                    if (ArmyMethods.isMoveing(army.state) &&
                        RenderArmies.TryGetValue(army.GetKey(), out var render))
                    {
                        var dis = Vector2.Distance(m, render.worldPos);
                        if (distance < 0 || dis < distance)
                        {
                            distance = dis;
                            moving = army;
                        }
                    }
                }

                otherArmies.Swap(0, index);
            }

            return otherArmies.ToArray();
        }

        public static ArmyRender GetArmyRender(ulong key)
        {
            return RenderArmies.TryGetValue(key, out var render) ? render : null;
        }


        /// <summary>
        /// Keys whose Army has left Armies are skipped, and TempArmiesList is fully cleared before
        /// returning so it holds no Army references.
        /// </summary>
        public static Army[] GetPlayerSelfArmies()
        {
            TempArmiesList.Clear();
            foreach (var key in PlayerSelfArmies)
            {
                if (Armies.TryGetValue(key, out var army))
                {
                    TempArmiesList.Add(army);
                }
            }

            var arr = TempArmiesList.ToArray();
            TempArmiesList.FullClear();
            return arr;
        }

        /// <summary>
        /// Same pattern as GetPlayerSelfArmies, reading AttackSelfArmies.
        /// </summary>
        public static Army[] GetAttackSelfArmies()
        {
            TempArmiesList.Clear();
            foreach (var key in AttackSelfArmies)
            {
                if (Armies.TryGetValue(key, out var army))
                {
                    TempArmiesList.Add(army);
                }
            }

            var arr = TempArmiesList.ToArray();
            TempArmiesList.FullClear();
            return arr;
        }

        /// <summary>
        /// For a building covering more than one grid, returns the distinct neighbours of all its
        /// reference grids, without the reference grids themselves unless bContain is set.
        /// Otherwise returns the neighbours of (x, y), plus (x, y) itself when bContain is set.
        /// </summary>
        public static Vector2Int[] GetRangeList(int x, int y, bool bContain = false)
        {
            var list = new List<Vector2Int>(6);
            GridInfo info;
            GetGridInfoBy(x, y, out info);
            if (info != null && info.buildInfo != null && info.buildInfo.refGrids != null &&
                info.buildInfo.refGrids.Length > 1)
            {
                for (int j = 0; j < info.buildInfo.refGrids.Length; j++)
                {
                    //加上引用的所有格子的周围格子
                    foreach (var grid in GridInfoMethods.GetNeighbours(info.buildInfo.refGrids[j]))
                    {
                        // Neighbouring reference grids share neighbours, so duplicates are
                        // filtered here.
                        if (!list.Contains(grid))
                            list.Add(grid);
                    }
                }

                if (!bContain)
                {
                    foreach (var g in info.buildInfo.refGrids)
                    {
                        list.Remove(g);
                    }
                }
            }
            else
            {
                var tiles = GridInfoMethods.GetNeighbours(new Vector2Int(x, y));
                if (bContain)
                {
                    list.AddRange(tiles);
                    list.Add(new Vector2Int(x, y));
                    return list.ToArray();
                }
                else
                {
                    // The array from GetNeighbours is returned directly.
                    return tiles;
                }
            }

            return list.ToArray();
        }

        /// <summary>
        /// Unlike GetArmyGrid(ulong, out int), derives the grid from the Army data through
        /// ArmyMethods; (-1, -1) means the army is not in Armies.
        /// </summary>
        public static Vector2Int GetArmyGrid(ulong key)
        {
            if (GetArmyInfo(key, out var army))
            {
                return ArmyMethods.GetCurGridSafe(army);
            }

            return new Vector2Int(-1, -1);
        }

        public static void DestroyAll()
        {
            // Reset already resets PoolManager; the HUD setters then get null.
            Reset();
            PoolManager.Reset();
            PoolManager.SetOtherBuildHud(null);
            PoolManager.SetSelfBuildHud(null);
            PoolManager.SetOtherTeamHud(null);
            PoolManager.SetSelfTeamHud(null);
        }
    }
}
