namespace GameCmd
{
    /// <summary>
    /// Command codes that the C# side of the network layer names (GameConnection, ChatConnection).
    /// The rest of the game's commands are numbers in Lua (the token check is 1001, TestNetwork.cs).
    /// The numeric values of these three are not known from any file: they are chosen here, and
    /// stubs/GameServer answers the ping on the same code.
    /// </summary>
    public enum CMDCODE
    {
        CMD_CODE_PING = 1000,
        CMD_CODE_BATTLE_STATE_NTY = 3001,
        CMD_CODE_BATTLE_BROADCAST = 3002,
    }
}
