namespace GameScene
{
    // 玩家同盟
    public enum PlayerGuildStatus : byte
    {
        PLAYER_GUILD_NONE = 0,				//无效
        PLAYER_GUILD_SELF = 1,				//自己
        PLAYER_GUILD_SAME = 2,				//同盟
        PLAYER_GUILD_FREE = 3,				//自由
        PLAYER_GUILD_SAME_CAPTURED = 4,		//同盟被俘
        PLAYER_GUILD_FRIEND_CAPTURED = 5,	//友方被俘
        PLAYER_GUILD_FRIEND = 6,			//友方
        PLAYER_GUILD_CAPTURED_SAME = 7,		//被俘同盟
        PLAYER_GUILD_HOSTILE = 8,			//敌对
        PLAYER_GUILD_BANDIT = 9,			//山贼
        PLAYER_GUILD_CAPTURE = 10,			//俘虏
        PLAYER_GUILD_CAPTURED = 11,			//被俘

        /// <summary>
        /// PLAYER_GUILD_MAX is one past the last real status, usable as an array size.
        /// </summary>
        PLAYER_GUILD_MAX = 12,
    };
}
