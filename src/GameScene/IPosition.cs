/*
 * Data describing one map grid cell. GridInfo holds the cell's own timers and counts, plus
 * optional nested OwnerInfo, BuildInfo and ResAddrInfo records. ResAddrInfo can fill itself from
 * an XLua LuaTable read by integer keys.
 */
using System;
using UnityEngine;
using XLua;

namespace GameScene
{
    /// <summary>
    /// 建筑
    /// </summary>
    [GCOptimize(OptimizeFlag.Default)]
    public class BuildInfo
    {
        public int buildingID;
        public byte buildingState;
        public int level;
        public int curDurable;
        public int maxDurable;
        public long avoidEndTime;
        public long recoveryEndTime;
        public long buildStateEndTime;
        public string name;
        /// <summary>
        /// Cells a building refers to and cells its garrison uses, kept as grid coordinates like
        /// GridInfo.pos.
        /// </summary>
        public Vector2Int[] refGrids;
        public Vector2Int[] garrisonGrids;
        public int closeCityState;
        public byte titleType;
        public byte UpGrade;
    }

    /// <summary>
    /// 军团基本信息
    /// </summary>
    [GCOptimize(OptimizeFlag.Default)]
    public class OwnerInfo
    {
        public ulong owner;
        public string ownerName;
        public string allianceName;
        public string captiveGuildName;
        public int country;
        public int title;
        public int headid;
        public int power;
    }

    /// <summary>
    /// 格子信息。
    /// </summary>
    [GCOptimize(OptimizeFlag.Default)]
    public class GridInfo
    {
        public Vector2Int pos;
        public byte mapColor;
        public int resType;
        public int resID;
        public long avoidEndTime;
        public long recoveryEndTime;
        public long removeEndTime;
        public int moveEndTime;
        public int stayArmies;
        public int occArmies;
        public bool inWar;
        /// <summary>
        /// None of these nested references is created here, so each starts null until assigned.
        /// </summary>
        public OwnerInfo ownerInfo;
        public BuildInfo buildInfo;
        public ResAddrInfo resInfo;
        public int type;
        public int CityType;
        /// <summary>
        /// Unlike the int CityType beside it, this field is typed with the NpcCityType enum.
        /// </summary>
        public NpcCityType NpcCityType;
        public int centerKey;

    }

    [GCOptimize(OptimizeFlag.Default)]
    public class ResAddrInfo
    {
        public int Id { get; set; }
        public int Type { get; set; }
        public string Desc { get; set; }
        public int Level { get; set; }




        /// <summary>
        /// Reads by the integer values of the ResAddrField enum rather than by string names. The
        /// Lua table must therefore store the fields under those numeric keys.
        /// </summary>
        public void ConvertLuaTable(LuaTable table)
        {
            // All four values are read into locals first, then the properties are assigned
            // together.
            int id = table.Get<int, int>( (int)ResAddrField.Id );
            int type = table.Get<int, int>( (int)ResAddrField.Type );
            int level = table.Get<int, int>((int)ResAddrField.Level);
            string desc = table.Get<int, string>((int)ResAddrField.Desc);

            Id = id;
            Type = type;
            Level = level;
            Desc = desc;
        }
    }
}
