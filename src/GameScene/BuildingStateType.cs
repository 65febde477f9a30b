using UnityEngine;

namespace GameScene
{
    public enum BuildingStateType
    {
        /// <summary>
        /// Max follows the last real state and must stay last.
        /// </summary>
        None = 0,
        JIANZAO = 1,		// 建造
        UPGRADE = 2,		// 升级
        REMOVE = 3,			// 拆除
        GIVEUP = 4,			// 放弃
        RECOVERY = 5,		// 收复
        EXCAVATE = 6,       // 挖掘

        Max
    }
}
