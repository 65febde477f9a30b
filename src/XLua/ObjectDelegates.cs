/*
 * Interop shapes for xLua: casting or checking the Lua stack slot idx of state L, exposing a
 * wrapped target, and a Cdecl native function callable from Lua.
 */
using System;

namespace XLua
{
    public delegate object ObjectCast(IntPtr L, int idx, object target);

    public delegate bool ObjectCheck(IntPtr L, int idx);

    public interface RawObject
    {
        object Target { get; }
    }
}

namespace XLua.LuaDLL
{
    using System.Runtime.InteropServices;

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate int lua_CSFunction(IntPtr L);
}
