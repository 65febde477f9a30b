/*
 * Holds one integer constant, zero, exposed to Lua through xLua with generation flag No.
 */
using XLua;
[LuaCallCSharp(GenFlag.No)]
public static class AgentCode
{
    public const int agentcode = 0;
}
