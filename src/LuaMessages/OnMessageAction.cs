/*
 * Declares two void callback delegate types, one taking no argument and one taking a single
 * generic argument.
 */
namespace LuaMessages
{
    public delegate void OnMessageAction();
    public delegate void OnMessageAction<T>(T arg);
}
