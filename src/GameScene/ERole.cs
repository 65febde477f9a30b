namespace GameScene
{
    /// <summary>
    /// Stored in one byte, so values must stay at 255 or below.
    /// </summary>
    public enum EGeneralArmyType : byte
	{
		/// <summary>
		/// Max equals the number of values including None and must stay last.
		/// </summary>
		None = 0,	// 空
		Qi = 1,		// 骑
		Dun = 2,	// 盾
		Gong = 3,	// 弓
		Qiang = 4,	// 枪
		QiXie = 5,	// 器械
		MaChe = 6,	// 马车

		Max
	}

    // 军队状态
    public enum EArmyStatus : byte
    {
        None = 0,                      // 空状态
        Runing,                        // 正在运动（行军状态） 
        WaitBattle,                    // 等待战斗（移动部队进攻） 
        Battle,                        // 战斗状态（移动部队进攻） 
        ZhanLing,  				       // 掠夺状态 
        Plunder,                       // 掠夺 
        Arrest,                        // 抓捕（移动部队抓捕）
        Garrison,                      // 守卫(扎营驻守，出弹窗)
        Attack,                        // 攻打 （指定进攻据点） 
        Farmland,                      // 屯田 
        DiaoDong,                      // 调动 
        Back,                          // 部队撤退(返回） 
        FailBack,                      // 失败返回 
        CityGarrison,			       // 城池驻守 （用于部队停留在主城） 
        ZhenCha,                       // 侦察进攻任务 （运动过程中） 
        ZhenChaDef,                    // 侦察防御任务 （运动过程中） 
        ZhenChaCityDef,                // 侦察防御（驻扎在位置上） 
        TiaoZhan,                      // 声望挑战行军类型 
        AttackHuang,                   // 攻打皇城 
        PlunderHuang,                  // 掠夺皇城 
        AttackWang,                    // 攻打王城 
        PlunderWang,                   // 掠夺王城 
        ShanZei,                       // 山贼掠夺 
        Pass,                          // 关卡掠夺 
        PassDef,                       // 关卡驻守 
        SportsAttack,			       // 竞技场进攻 
        SportsDef,				       // 竞技场阵亡防守 
        AttckJDLD,                     // 精锐攻打 
        Resource,                      // 资源地类型 
        /// <summary>
        /// Max must stay last, since it counts the statuses before it.
        /// </summary>
        Max
    }
}
