/*
 * Hex-grid helpers: converting between (x, y) and a row-major integer key built on MapSize.x,
 * building GridInfo from server map_grid messages, and parity-dependent neighbour and footprint
 * offsets. ConvertFrom unpacks the position with ArmyMethods.UintToVector, reads tile state held
 * by SceneManager, MapLayerManager and UnitManager, and may initialise it, then fills owner and
 * building data according to grid type. dirArrow0 and dirArrow1 are also used by
 * ArmyMethods.CalcArrow, so their order defines the direction codes it returns.
 */
using System;
using System.Collections.Generic;
using Network;
using UnityEngine;
using UnityEngine.Serialization;
using XLua;
using DRAVIREX;

namespace GameScene
{
    public class GridInfoMethods
    {
        /// <summary>
        /// This is the 11-tile footprint for odd x. It covers the centre, two tiles in the same
        /// column, and four tiles in each side column spanning y-1 to y+2.
        /// </summary>
        static Vector2Int[] coordinate_s = new Vector2Int[]
        {
            new Vector2Int(0, 0),

            new Vector2Int(0, -1),
            new Vector2Int(0, 1),

            new Vector2Int(-1, -1),
            new Vector2Int(-1, 0),
            new Vector2Int(-1, 1),
            new Vector2Int(-1, 2),

            new Vector2Int(1, -1),
            new Vector2Int(1, 0),
            new Vector2Int(1, 1),
            new Vector2Int(1, 2),
        };

        /// <summary>
        /// This is the 11-tile footprint for even x, where the side columns span y-2 to y+1
        /// instead.
        /// </summary>
        static Vector2Int[] coordinate_m = new Vector2Int[]
        {
            new Vector2Int(0, 0),

            new Vector2Int(0, -1),
            new Vector2Int(0, 1),

            new Vector2Int(-1, -2),
            new Vector2Int(-1, -1),
            new Vector2Int(-1, 0),
            new Vector2Int(-1, 1),

            new Vector2Int(1, -2),
            new Vector2Int(1, -1),
            new Vector2Int(1, 0),
            new Vector2Int(1, 1),
        };

        //以左侧六边形偶数为下方位置算   (0, 1)左上  (-1, 0)左下 (-1, -1)正下 (0, -1)右下 (1, -1)右上 (1, 0)正上
        public static Vector2Int[] dirArrow0 = {
            new Vector2Int(0, 1),new Vector2Int(-1, 0),new Vector2Int(-1, -1),new Vector2Int(0, -1),new Vector2Int(1, -1),new Vector2Int(1, 0)
        };
        //以左侧六边形奇数为下方位置算   (0, 1)左上  (-1, 1)左下 (-1, 0)正下 (0, -1)右下 (1, 0)右上 (1, 1)正上
        public static Vector2Int[] dirArrow1 = {
            new Vector2Int(0, 1),new Vector2Int(-1, 1),new Vector2Int(-1, 0),new Vector2Int(0, -1),new Vector2Int(1, 0),new Vector2Int(1, 1)
        };

        /// <summary>
        /// The key is y*width+x. With a width of 100, (3, 2) gives 203.
        /// </summary>
        public static int SGetKey(int x, int y)
        {
            return y * MapPositionHelper.MapSize.x + x;
        }

        public static int SGetKey2(Vector2Int pos)
        {
            return pos.y * MapPositionHelper.MapSize.x + pos.x;
        }

        /// <summary>
        /// This is the inverse of SGetKey, so 203 with a width of 100 gives (3, 2). A round trip
        /// holds only for x in [0, width).
        /// </summary>
        public static Vector2Int GetLocation(int key)
        {
            int x = key % MapPositionHelper.MapSize.x;
            int y = key / MapPositionHelper.MapSize.x;
            return new Vector2Int(x, y);
        }

        /// <summary>
        /// Returns 0 when the grid or its owner data is missing.
        /// </summary>
        public static UInt64 GetOwner(GridInfo info)
        {
            return info != null && info.ownerInfo != null ? info.ownerInfo.owner : 0;
        }

        public static int GetBuildType(GridInfo info)
        {
            return info != null ? info.type : 0;
        }

        public static GridInfo ConvertFrom(MapInfo.map_grid gridInfo)
        {
            var pos = ArmyMethods.UintToVector(gridInfo.Pos);
            GridInfo innerGrid = null;
            var resId = gridInfo.ResInfo == null ? 0 : gridInfo.ResInfo.ResId;
            var recoveryEndTime = gridInfo.ProtectEndTime;
            // For resource id 100, when the resource layer's entry for this tile is 66, the
            // locally held grid's resID and recoveryEndTime replace the message values.
            // SetGridInfo runs only if something is subscribed to it.
            if (gridInfo.ResInfo != null && gridInfo.ResInfo.ResId == 100)
            {
                int key = SGetKey2(pos);
                if (MonoSingleton<SceneManager>.Instance.ResourceLayer.dynamicProjs[key] == 66)
                {
                    MapLayerManager.SetGridInfo?.Invoke(key, 100);
                    if (UnitManager.GetGridInfo(key, out innerGrid))
                    {
                        resId = innerGrid.resID;
                        recoveryEndTime = innerGrid.recoveryEndTime;
                    }
                }
            }


            // stayArmies and inWar are reset on every conversion, and type and CityType both take
            // GridType.
            GridInfo grid = new GridInfo()
            {
                pos = pos,
                resID = resId,
                resType = gridInfo.ResInfo == null ? 0 : gridInfo.ResInfo.ResType,
                avoidEndTime = gridInfo.AvoidTotalTime,
                recoveryEndTime = recoveryEndTime,
                removeEndTime = gridInfo.RemoveEndTime,
                moveEndTime = gridInfo.MoveEndTime,
                mapColor = (byte)gridInfo.MapColor,
                stayArmies = 0,
                inWar = false,
                type = gridInfo.GridType,
                CityType = gridInfo.GridType,
            };

            // Null or empty owner and alliance names become "", so consumers never see null here.
            grid.ownerInfo = new OwnerInfo()
            {
                owner = gridInfo.OwnerUid != 0 ? gridInfo.OwnerUid : 0,
                ownerName = string.IsNullOrEmpty(gridInfo.OwnerName) ? "" : gridInfo.OwnerName,
                allianceName = string.IsNullOrEmpty(gridInfo.Alliance) ? "" : gridInfo.Alliance,
                captiveGuildName = "",
                headid = gridInfo.HeadId,
                power = gridInfo.PowerVal,
                country = 0,
                title = 0,
            };

            // Types 2 and 3 get a level-1 BuildInfo. Its refGrids are computed, as the full
            // 11-tile footprint, only while an upgrade level or a state timer is present.
            var buildingGrid = grid.type == 3 || grid.type == 2;
            if (buildingGrid)
            {
                grid.pos = pos;
                grid.buildInfo = new BuildInfo()
                {
                    level = 1,
                    buildingID = gridInfo.CityInfo != null ? gridInfo.CityInfo.BuildingId : 0,
                    buildingState = 0,
                    name = gridInfo.CityInfo != null ? gridInfo.CityInfo.CityName : null,
                    closeCityState = gridInfo.CityInfo != null ? gridInfo.CityInfo.CloseCityState : 0,
                    titleType = GridInfoMethods.GetTitleType(gridInfo.WanghuangTitle),
                    UpGrade = (byte)gridInfo.CityGrade,
                    buildStateEndTime = gridInfo.CityGradeTime
                };
                if (grid.buildInfo.UpGrade > 0 || grid.buildInfo.buildStateEndTime > 0)
                {
                    grid.buildInfo.refGrids = CalcPlayerRefGrid(grid.pos, false);
                }
            }
            // Type 1 with city data replaces any earlier BuildInfo. Since buildingGrid is false
            // for type 1, refGrids is always the 11-tile footprint.
            if (gridInfo.GridType == 1 && gridInfo.CityInfo != null)
            {
                grid.pos = pos;
                grid.buildInfo = new BuildInfo()
                {
                    level = gridInfo.CityInfo.BuildingLv,
                    buildingID = gridInfo.CityInfo.BuildingId,
                    avoidEndTime = gridInfo.CloseEndTime,
                    buildingState = 0,
                    name = gridInfo.CityInfo.CityName,
                    closeCityState = gridInfo.CityInfo.CloseCityState,
                    refGrids = CalcPlayerRefGrid(grid.pos, buildingGrid),
                    titleType = GridInfoMethods.GetTitleType(gridInfo.WanghuangTitle),
                    UpGrade = (byte)gridInfo.CityGrade,
                    buildStateEndTime = gridInfo.CityGradeTime
                };
            }
            else if (gridInfo.GridType == 4)
            {
                // Type 4 reuses the BuildInfo of the locally stored tile, initialising that tile
                // through InitGridInfo if absent. Because the object is shared, the two writes
                // below also change the stored tile's BuildInfo.
                UnitManager.GetGridInfoBy(pos.x, pos.y, out GridInfo info);
                if (info == null)
                {
                    var key = GridInfoMethods.SGetKey(pos.x, pos.y);
                    MonoSingleton<MapLayerManager>.Instance.InitGridInfo(key);
                    UnitManager.GetGridInfoBy(pos.x, pos.y, out info);
                }
                if (info != null && info.buildInfo != null)
                {
                    grid.buildInfo = info.buildInfo;
                    grid.buildInfo.closeCityState = gridInfo.CityInfo != null ? gridInfo.CityInfo.CloseCityState : 0;
                    grid.buildInfo.titleType = GridInfoMethods.GetTitleType(gridInfo.WanghuangTitle);
                }
            }

            if (grid.ownerInfo == null)
            {
                Debug.Log(string.Format("ret.ownerInfo == null {0} {1}", grid.pos, grid.ownerInfo));
            }

            return grid;
        }

        public static UnityEngine.Vector2Int[] CalcPlayerRefGrid(Vector2Int center, bool isFei = false)
        {
            // With isFei the result holds only the centre. Otherwise both tables have exactly 11
            // entries, and entry 0 (offset 0,0) rewrites the centre.
            Vector2Int[] grids = new Vector2Int[isFei ? 1 : 11];
            grids[0] = center;
            if (!isFei)//周边
            {
                // Odd x uses coordinate_s and even x uses coordinate_m, matching the differing
                // vertical offsets of the two hex columns.
                if (center.x % 2 == 1)//奇数行 偶数索引
                {
                    for (int i = 0; i < coordinate_s.Length; i++)
                    {
                        grids[i] = center + coordinate_s[i];
                    }
                }
                else//偶数行 奇数索引
                {
                    for (int i = 0; i < coordinate_m.Length; i++)
                    {
                        grids[i] = center + coordinate_m[i];
                    }
                }
            }
            return grids;
        }

        public static Vector2Int[] GetNeighbours(Vector2Int pos)
        {
            var neighbours = new List<Vector2Int>();
            // This uses the same parity split and offset tables as CalcArrow, so each returned
            // neighbour's direction code matches its table position only when no earlier tile was
            // dropped.
            if (pos.x % 2 == 0)   //偶数行 相邻偶数为同一个放置 
            {
                foreach (var dir in dirArrow0)
                {
                    Vector2Int item = pos + dir;
                    // Tiles outside [0, MapSize) on either axis are dropped, so edge and corner
                    // tiles return fewer than six neighbours.
                    if (item.x >= 0 && item.x < MapPositionHelper.MapSize.x
                        && item.y >= 0 && item.y < MapPositionHelper.MapSize.y)
                    {
                        neighbours.Add(item);
                    }
                }
            }
            else //奇数行
            {
                foreach (var dir in dirArrow1)
                {
                    Vector2Int item = pos + dir;
                    if (item.x >= 0 && item.x < MapPositionHelper.MapSize.x
                        && item.y >= 0 && item.y < MapPositionHelper.MapSize.y)
                    {
                        neighbours.Add(item);
                    }
                }
            }
            return neighbours.ToArray();
        }

        /// <summary>
        /// Returns the 1-based position of the lowest set bit among the low four bits. For example,
        /// 6 (binary 110) gives 2, 8 gives 4, and 0 or 16 gives 0.
        /// </summary>
        public static byte GetTitleType(int num)
        {
            for (int i = 1; i < 5; i++)
            {
                int num_bit = (1 << (i - 1));
                if ((num & num_bit) > 0)
                {
                    return (byte)i;
                }
            }

            return 0;
        }
    }
}
