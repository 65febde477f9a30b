/*
 * Plain data holders describing armies on the map: march route, general stats, per-player army
 * details, and the Army record itself. Each class is marked for XLua's GCOptimize handling. An
 * Army's identity is its army_uid alone, which Equals, GetHashCode and GetKey all use.
 */
using System.Collections.Generic;
using UnityEngine;
using XLua;

namespace GameScene
{
    /// <summary>
    /// 行军路径相关
    /// </summary>
    [GCOptimize(OptimizeFlag.Default)]
    public class ArmyMarchInfo
    {
        public Vector2Int start_pos;
        public Vector2Int destination_pos;
        /// <summary>
        /// The route as grid cells. The three counters below describe how much of it applies, and
        /// this code does not read them.
        /// </summary>
        public Vector2Int[] path;
        public int back_size;
        public int path_total_size;
        public int path_start_index;
    }

    [GCOptimize(OptimizeFlag.Default)]
    public class ArmyGeneralInfo
    {
        public int speed;
        public int strength;
        public ulong[] cards;
        public int[] soldiers;
        public int[] wsoliders;
        public ulong[] injured_end_time;
    }

    [GCOptimize(OptimizeFlag.Default)]
    public class ArmyPlayerInfo
    {
        public long uid;
        public string name;
        public int speed;
        public int strength;
        public int max_strength;
        public int card_lv;
        public bool is_awake;
        public int book_num;
        public int[] cards;
        public int[] soldiers;
        public int[] wsoliders;
        public int morale;
        public int max_morale;
        public int army_number;
        public long army_uid;
        public int status;
        public int attack_val;
        public int army_type;
        public int general_star;
        public int total_soldiers;
        public ulong injured_end_time;
        public ulong first_strength_time;
    }

    [GCOptimize(OptimizeFlag.Default)]
    public class ArmyGroupInfo 
    {
        public ArmyPlayerInfo[] player;
        public int max_army_num;
    }


    /// <summary>
    /// Pairs a plot id with an end time. Army.PlotTime stores these keyed by an int.
    /// </summary>
    public struct PlotEndTime
    {
        public int PlotId { get; set; }
        public long EndTime { get; set; }
    }


    /// <summary>
    /// 军队。
    /// </summary>
    [GCOptimize(OptimizeFlag.Default)]
    public class Army
    {
        public ulong city_uid;
        public ulong army_uid;
        public ulong role_uid;
        public Vector2Int current_pos;
        public byte state;
        public long start_time;
        public long arrive_time;
        public byte draw_flag;
        /// <summary>
        /// These non-zero defaults remain on any Army whose filler does not assign the fields.
        /// </summary>
        public int strength = 7;
        public int general_cid = 8;
        public byte army_type = 1;
        public byte command;
        public byte map_color;
        public string role_name;
        public byte func_id;
        public int soldier_num;
        public ulong target_uid;
        public ulong battle_uid;
        public int role_head_id;
        public ulong  battle_user_uid;
        public uint guide_gid;
        public int[] use_plots;
        public bool is_new_player_product;
        public int gen_quality;
        public int gen_type;
        public string gen_name;
        public ArmyMarchInfo march;
        /// <summary>
        /// Not initialised here, so it is null until something assigns a dictionary.
        /// </summary>
        public Dictionary<int, PlotEndTime> PlotTime { get; set; }
        /// <summary>
        /// Returns the same value that equality and hashing use, so it is suitable as a dictionary
        /// key for Army.
        /// </summary>
        public ulong GetKey()
        {
            return army_uid;
        }

        /// <summary>
        /// Hashing and Equals both use only army_uid, so two Army objects with different positions
        /// or states but the same uid count as one in a HashSet or as a dictionary key. Keep both
        /// overrides in step.
        /// </summary>
        public override int GetHashCode()
        {
            return army_uid.GetHashCode();
        }

        public override bool Equals(object ob)
        {
            // False for null or for any object that is not an Army.
            return ob is Army && ((Army)ob).army_uid == army_uid;
        }
    }
}
