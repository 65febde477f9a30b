using UnityEngine;

namespace GameScene
{
    public enum CityStateType
    {
        AVOID = 0,					// 回避
        DIAODONG,					// 调动
        ZHUSHOU,					// 驻守
        FULU,						// 俘虏
        ZHANLING,					// 掠夺
        BICHENG,                    // 逼城

        Max
    }
}
