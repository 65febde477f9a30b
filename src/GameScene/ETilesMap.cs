using UnityEngine;

namespace GameScene
{
    // 每个格子的状态
    public enum TileState : byte
    {
        Free = 0,                       // 空闲
        Occupy = 1,                     // 城池区域
        GiveUp = 2,                     // 弃城区域
        Construct = 3,                  // 建筑区域
    }

    // 格子所占用的类型
    public enum GridType : byte
    {
        None = 0,
        MainCity = 1,
        SubCity = 2,
        MapCity = 3,
        NpcCity = 4,
        Building = 5,

        /// <summary>
        /// Max must remain the last member.
        /// </summary>
        Max,
    }

    public enum NpcCityType
    {
        None = 0,
        Xian = 1,				// <城池> => 县
        Jun = 2,				// 郡
        Zhou = 3,				// 州
        GuanQia = 4,			// 关卡
        MaTou = 5,				// 码头
        GuanQiaMaTou = 6,		// 关卡码头
        WangCheng = 7,			// 王城
        HuangCheng = 8,			// 皇城
        PuTongChengChi = 9,		// 普通的城池
        FBCity = 10,			// 副本城池
        UpGradeXian = 11,		    // 城池升级 
        UpGradeJun = 12,		    // 城池升级 
        UpGradeZhou = 13,		    // 城池升级 

        /// <summary>
        /// Max follows the three upgrade entries and must stay last.
        /// </summary>
        Max
    }

    // 城池状态
    public enum TitleType
    {
        None = 0,		        // 无效
        Huang = 1,		        // 皇城
        WeiWang = 2,	        // 魏王城
        WuWang = 3,		        // 吴王城
        ShuWang = 4,	        // 蜀王城
        /// <summary>
        /// Max must remain last.
        /// </summary>
        Max
    }

    // 格子状态类型
    public enum PlotsType
    {
        /// <summary>
        /// Members after None are numbered by position from 1.
        /// </summary>
        None = 0,
        HuoZong,
        LiJian,
        BenXi,
        MaiFu,
        AnDu,
        MoGua,
        ZhuSi,
        JiuZhao,
    }

    // 格子展示特效标志
    public enum GridEffectFlag : byte
    {
        SHOW_AVOID_FLAG = 0x01,		// 显示回避标志
        SHOW_TARGET_FLAG = 0x02,	// 显示目标标志
        SHOW_SIGN_FLAG = 0x03,		// 显示箭头标志
        SHOW_MSIGN_FLAG = 0x04,		// 显示上箭头标志
    }
}
