/*
 * Turns server army messages into Army objects and works out where a marching army stands on its
 * hex route at a given server time. ConvertTo copies the message fields and unpacks the packed
 * 16-bit coordinate pairs through UintToVector. A march carries only a slice of the full route:
 * path_start_index is the route index of path[0] and path_total_size is the full route length.
 * GetCurGrid, GetCurPathIdx, CalcMovePos and CalcPosition all map the elapsed share of
 * [start_time, arrive_time] onto a route index and then into that slice. The Safe variants check
 * for null, moving state and march before calling the raw versions, which dereference march
 * directly.
 */
using System;
using System.Collections.Generic;
using Network;
using UnityEngine;
using XLua;
using DRAVIREX;

namespace GameScene
{
    public class ArmyMethods
    {
        [CSharpCallLua]
        private static LuaTable GetGeneralConfigByCid(int general_id)
        {
            // Fetches the Lua global table GeneralManager, calls its GetGeneralConfigByCid with
            // general_id, and casts the first returned value to LuaTable.
            return (LuaTable)LuaEnvironment.Instance().LuaEnv.Global.Get<LuaTable>("GeneralManager").Get<LuaFunction>("GetGeneralConfigByCid").Call(general_id)[0];
        }

        /// <summary>
        /// GetArmyModel indexes this array by army_type, and it uses entry 7 for any group of more
        /// than one army, so army_type must stay within 0..7.
        /// </summary>
        public static string[] ArmyModel = new string[] { "", "Group_qibing", "Group_dunbing", "Group_gongbing", "Group_qiangbing", "Group_qixie", "Group_mache","Group_lianhejun" };

        public static Army ConvertTo(ArmyInfo.army_info info)
        {
            Army army = new Army();

            army.city_uid = info.CityUid;
            army.army_uid = info.ArmyUid;
            army.role_uid = info.RoleUid;
            army.current_pos = new Vector2Int(info.CurrentPos.X, info.CurrentPos.Y);
            army.state = (byte)info.State;
            army.general_cid = info.GeneralCid;
            army.strength = info.Strength;
            army.start_time = info.StartTime;
            army.arrive_time = info.ArriveTime;
            army.draw_flag = (byte)info.DrawFlag;
            army.command = (byte)info.Command;
            army.map_color = (byte)info.MapColor;
            army.role_name = info.RoleName;
            army.guide_gid = info.GuideGid;

            // use_plots is always allocated and is empty when the message has no plots.
            army.use_plots = new int[info.UsePlots.Count];
            for (int j = 0; j < info.UsePlots.Count; j++)
            {
                army.use_plots[j] = info.UsePlots[j];
            }

            army.func_id = (byte)info.FuncId;
            army.soldier_num = info.SoldierNum;
            army.target_uid = info.TargetUid;
            army.battle_uid = info.BattleUid;
            army.role_head_id = info.RoleHeadid;
            army.battle_user_uid = info.BattleUserUid;
            army.is_new_player_product = info.IsNewPlayerProduct;
            army.gen_quality = info.Quality;
            army.gen_type = info.Type;
            army.gen_name = info.Gename;
            // PlotTime stays null unless there is at least one entry. Dictionary.Add throws on a
            // repeated plot id.
            if (info.PlotTime.Count > 0)
            {
                army.PlotTime = new Dictionary<int, PlotEndTime>();
                for (int j = 0; j < info.PlotTime.Count; j++)
                {
                    CityInfo.plot_end_time pt = info.PlotTime[j];
                    PlotEndTime plot_end_time = new PlotEndTime();
                    plot_end_time.PlotId = pt.Cid;
                    plot_end_time.EndTime = pt.EndTime;
                    army.PlotTime.Add(plot_end_time.PlotId, plot_end_time);
                }
            }

            // march is only created when the message carries one, and the position methods below
            // need it to be non-null.
            if (info.March != null)
            {
                var ami = info.March;
                ArmyMethods.UintToVector(ami.StartPos);
                army.march = new ArmyMarchInfo();
                army.march.start_pos = ArmyMethods.UintToVector(ami.StartPos);
                army.march.destination_pos = ArmyMethods.UintToVector(ami.DestinationPos);
                // path holds only the slice of the route that was sent, so its length can be
                // smaller than path_total_size.
                army.march.path = new Vector2Int[ami.Path.Count];
                army.march.back_size = ami.BackSize;
                army.march.path_total_size = ami.PathTotalSize;
                army.march.path_start_index = ami.PathStartIndex;

                for (int m = 0; m < ami.Path.Count; m++)
                {
                    army.march.path[m] = ArmyMethods.UintToVector(ami.Path[m]);
                }
            }

            return army;
        }

        /// <summary>
        /// The upper 16 bits are x and the lower 16 bits are y. For example, 196613 (0x00030005)
        /// unpacks to (3, 5).
        /// </summary>
        public static Vector2Int UintToVector(uint num)
        {
            uint x = num >> 16;
            // Clearing the bits of x<<16 leaves only the low 16 bits of num.
            uint y = num & ~(x << 16);
            return new Vector2Int((int)x, (int)y);
        }

        /// <summary>
        /// This is the inverse of UintToVector only while y is below 65536, because a larger y
        /// spills into the bits of x. For example, (3, 5) packs to 196613.
        /// </summary>
        public static uint VectorToUint(uint x, uint y)
        {
            return x << 16 | y;
        }

        /// <summary>
        /// Only state codes 1, 10, 11 and 12 count as moving. Every other code is treated as
        /// stationary.
        /// </summary>
        public static bool isMoveing(byte state)
        {
            switch (state)
            {
                case 1:
                case 10:
                case 11:
                case 12:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns (-1, -1) for a null army and the interpolated route tile for a moving army with
        /// a march. Otherwise it returns the stored current_pos.
        /// </summary>
        public static UnityEngine.Vector2Int GetCurGridSafe(Army info)
        {
            if (info != null)
            {
                if (isMoveing(info.state))
                {
                    if (info.march != null)
                    {
                        return GetCurGrid(info);
                    }
                }
                return info.current_pos;
            }
            return new UnityEngine.Vector2Int(-1, -1);
        }

        public static UnityEngine.Vector2Int GetCurGrid(Army info)
            {
            // Fraction of the march time elapsed, scaled to the whole route and floored, shifted
            // into the local slice by path_start_index, then clamped to [0, Length-1]. With start
            // 0, arrive 1000, now 500 and a 5-tile route starting at index 0, this gives index 2.
            // Equal start and arrive times divide by zero in double; the clamps turn the result
            // into a valid index.
            int path_index = Math.Max(Mathf.FloorToInt((float)((double)(GameConnection.Instance().GetServerMillSeconds() - info.start_time) / (info.arrive_time - info.start_time) * (info.march.path_total_size - 1))), 0) - info.march.path_start_index;
            path_index = Math.Max(Math.Min(path_index, info.march.path.Length - 1), 0);
            return info.march.path[path_index];
        }

        /// <summary>
        /// Returns 0 when the army is null, not moving, or has no march.
        /// </summary>
        public static int GetCurPathIdxSafe(Army info)
        {
            if (info != null)
            {
                if (isMoveing(info.state))
                {
                    if (info.march != null)
                    {
                        return GetCurPathIdx(info);
                    }
                }
            }
            return 0;
        }

        public static int GetCurPathIdx(Army info)
        {
            // Unlike GetCurGrid, this gives an index into the full route, clamped to [0,
            // path_total_size-1], and it is not shifted by path_start_index. With start 0, arrive
            // 1000, now 500 and a total of 5, floor(0.5*4) gives 2.
            return Math.Min(Math.Max(Mathf.FloorToInt((float)((double)(GameConnection.Instance().GetServerMillSeconds() - info.start_time) / (info.arrive_time - info.start_time) * (info.march.path_total_size - 1))), 0), info.march.path_total_size - 1);
        }

        public static UnityEngine.Vector2 CalcMovePos(Army info, long serverTime)
        {
            Vector2 ret;
            int path_total_size = info.march.path_total_size;
            // This is the fractional route position. Its integer part picks the segment and its
            // fractional part the progress along it.
            double path_index_f = (double)(serverTime - info.start_time) / (info.arrive_time - info.start_time) * (path_total_size - 1);
            int path_index = Math.Max(Mathf.FloorToInt((float)path_index_f), 0);
            // Capping at path_total_size-2 keeps a following tile available for the segment. With
            // a total of 5 and the full time elapsed, path_index_f is 4, path_index is 4 and the
            // safe index is 3, so posB is the final tile.
            int path_index_safe = Math.Min(path_index, path_total_size - 2);
            int idx = (path_index_safe - info.march.path_start_index);

            if (idx < 0)
            {
                // A negative local index means the time falls before the sent slice begins, so the
                // army is drawn on the slice's first tile.
                ret = MapPositionHelper.CaulculateTilePosBias(info.march.path[0]);
            }
            else if (idx >= info.march.path.Length - 1)
            {
                // Past the slice's last segment, the army is drawn on its last tile.
                ret = MapPositionHelper.CaulculateTilePosBias(info.march.path[info.march.path.Length - 1]);
            }
            else
            {
                var posA = info.march.path[idx];
                var posB = info.march.path[idx + 1];
                if (path_index > path_index_safe)
                {
                    // This branch is taken only once the route index has reached the final tile,
                    // so the army snaps to the destination instead of interpolating.
                    ret = MapPositionHelper.CaulculateTilePosBiasWith(posB.x, posB.y);
                }
                else
                {
                    // The blend weight is the fractional part, so a path_index_f of 2.3 places the
                    // army 30% of the way from path[idx] to path[idx+1]. Vector2.Lerp clamps the
                    // weight to [0,1].
                    ret = Vector2.Lerp(MapPositionHelper.CaulculateTilePosBiasWith(posA.x, posA.y), MapPositionHelper.CaulculateTilePosBiasWith(posB.x, posB.y), (float)(path_index_f - path_index));
                }
            }
            return ret;
        }

        public static UnityEngine.Vector2 CalcPosition(bool isMoving, Army info, long serverTime, out byte arrow)
        {
            arrow = 0;
            // Stationary armies, armies without a march, and routes of fewer than two tiles fall
            // back to current_pos. In that case arrow stays 0.
            if (isMoving && info.march != null && info.march.path.Length > 1)
            {
                Vector2 ret;
                int path_total_size = info.march.path_total_size;
                // This is the same timing formula as CalcMovePos, but computed in float.
                float path_index_f = (serverTime - info.start_time) / (float)(info.arrive_time - info.start_time) * (path_total_size - 1);
                int path_index = Math.Max(Mathf.FloorToInt(path_index_f), 0);
                int path_index_safe = Math.Min(path_index, path_total_size - 2);
                int path_start = info.march.path_start_index;
                int idx = (path_index_safe - path_start);

                if (idx < 0)
                {
                    ret = MapPositionHelper.CaulculateTilePosBias(info.march.path[0]);
                }
                else if (idx >= info.march.path.Length - 1)
                {
                    ret = MapPositionHelper.CaulculateTilePosBias(info.march.path[info.march.path.Length - 1]);
                }
                else
                {
                    // As a side effect, this writes the segment's start tile back into the army's
                    // current_pos, which the stationary fallback and GetCurGridSafe later read. It
                    // happens only in the interior-segment branch.
                    info.current_pos = info.march.path[idx];
                    var posB = info.march.path[idx + 1];
                    if (path_index > path_index_safe)
                    {
                        ret = MapPositionHelper.CaulculateTilePosBiasWith(posB.x, posB.y);
                    }
                    else
                    {
                        ret = Vector2.Lerp(MapPositionHelper.CaulculateTilePosBiasWith(info.current_pos.x, info.current_pos.y), MapPositionHelper.CaulculateTilePosBiasWith(posB.x, posB.y), path_index_f - path_index);
                    }
                    // arrow is set only here, so at either end of the slice it remains 0.
                    arrow = ArmyMethods.CalcArrow(info.current_pos, posB);
                }
                return ret;
            }
            return MapPositionHelper.CaulculateTilePosBiasWith(info.current_pos.x, info.current_pos.y);
        }

        /// <summary>
        /// Hex neighbour offsets differ between even and odd x, so the parity of cur.x picks the
        /// table. For example, cur (2,5) with next (2,6) gives (0,1), which is code 0, and cur
        /// (3,5) with next (2,6) gives (-1,1) in the odd table, which is code 1.
        /// </summary>
        public static byte CalcArrow(Vector2Int cur, Vector2Int next)
        {
            Vector2Int dir = next - cur;
            if (cur.x % 2 == 0)
            {
                for (int i = 0; i < 6; i++)
                {
                    if (dir == GridInfoMethods.dirArrow0[i])
                    {
                        return (byte)(i);
                    }
                }
            }
            else
            {
                for (int i = 0; i < 6; i++)
                {
                    if (dir == GridInfoMethods.dirArrow1[i])
                    {
                        return (byte)(i);
                    }
                }
            }
            // A non-adjacent or identical tile also yields 0, the same as the first direction.
            return 0;
        }

        public static string GetArmyModel(Army info, int groupCot)
        {
            // Any group larger than one uses entry 7 whatever the army_type.
            if (groupCot > 1)
            {
                return ArmyModel[7];
            }
            return ArmyModel[(int)info.army_type];
        }

        public static byte GetArrow(byte state, byte arrow)
        {
            // States 2, 3, 4, 7 and 9 suppress the direction by returning 0. All other states pass
            // arrow through.
            if (state == 2 || state == 3
                || state == 7 || state == 9 || state == 4)
            {
                return 0;
            }
            return arrow;
        }
    }
}
