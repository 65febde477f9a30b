// Stand-in for xLua's LuaDLL.cs (XLua.LuaDLL.Lua, LuaTypes, LuaIndexes): the native Lua API as
// P/Invoke declarations over libxlua.so (stubs/xlua/xlua.c, built by Program.csproj), which links
// Debian's liblua5.3; the plain lua_* functions resolve through it.
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace XLua
{
    public enum LuaTypes
    {
        LUA_TNONE = -1,
        LUA_TNIL = 0,
        LUA_TBOOLEAN = 1,
        LUA_TLIGHTUSERDATA = 2,
        LUA_TNUMBER = 3,
        LUA_TSTRING = 4,
        LUA_TTABLE = 5,
        LUA_TFUNCTION = 6,
        LUA_TUSERDATA = 7,
        LUA_TTHREAD = 8,
    }

    public enum LuaGCOptions
    {
        LUA_GCSTOP = 0,
        LUA_GCRESTART = 1,
        LUA_GCCOLLECT = 2,
        LUA_GCCOUNT = 3,
        LUA_GCCOUNTB = 4,
        LUA_GCSTEP = 5,
        LUA_GCSETPAUSE = 6,
        LUA_GCSETSTEPMUL = 7,
    }

    /// <summary>
    /// The registry index is a fixed value in this stub, whereas xLua reads it from its native
    /// library when a LuaEnv is created.
    /// </summary>
    public static class LuaIndexes
    {
        // Lua 5.3: -LUAI_MAXSTACK - 1000
        public static int LUA_REGISTRYINDEX = -1001000;
    }
}

namespace XLua.LuaDLL
{
    public static partial class Lua
    {
        const string LUADLL = "xlua";

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr luaL_newstate();
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void luaL_openlibs(IntPtr L);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void lua_close(IntPtr L);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int lua_gc(IntPtr L, LuaGCOptions what, int data);

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int lua_gettop(IntPtr L);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void lua_settop(IntPtr L, int idx);
        public static void lua_pop(IntPtr L, int n) { lua_settop(L, -n - 1); }
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int lua_absindex(IntPtr L, int idx);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void lua_rotate(IntPtr L, int idx, int n);
        public static void lua_remove(IntPtr L, int idx) { lua_rotate(L, idx, -1); lua_pop(L, 1); }
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void lua_pushvalue(IntPtr L, int idx);

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern LuaTypes lua_type(IntPtr L, int idx);
        public static bool lua_isnil(IntPtr L, int idx) { return lua_type(L, idx) == LuaTypes.LUA_TNIL; }
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int lua_isinteger(IntPtr L, int idx);

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        static extern double lua_tonumberx(IntPtr L, int idx, IntPtr isnum);
        public static double lua_tonumber(IntPtr L, int idx) { return lua_tonumberx(L, idx, IntPtr.Zero); }
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int xlua_tointeger(IntPtr L, int idx);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "xlua_toint64")]
        public static extern long lua_toint64(IntPtr L, int idx);
        public static ulong lua_touint64(IntPtr L, int idx) { return (ulong)lua_toint64(L, idx); }
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "lua_toboolean")]
        static extern int lua_toboolean_(IntPtr L, int idx);
        public static bool lua_toboolean(IntPtr L, int idx) { return lua_toboolean_(L, idx) != 0; }
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr lua_tolstring(IntPtr L, int idx, out IntPtr len);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr lua_touserdata(IntPtr L, int idx);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr lua_topointer(IntPtr L, int idx);

        /// <summary>nil (or any value with no string form) gives null.</summary>
        public static string lua_tostring(IntPtr L, int idx)
        {
            var t = lua_type(L, idx);
            if (t != LuaTypes.LUA_TSTRING && t != LuaTypes.LUA_TNUMBER) return null;
            IntPtr len;
            IntPtr p = lua_tolstring(L, idx, out len);
            if (p == IntPtr.Zero) return null;
            return Marshal.PtrToStringUTF8(p, (int)len);
        }

        public static byte[] lua_tobytes(IntPtr L, int idx)
        {
            var t = lua_type(L, idx);
            if (t != LuaTypes.LUA_TSTRING && t != LuaTypes.LUA_TNUMBER) return null;
            IntPtr len;
            IntPtr p = lua_tolstring(L, idx, out len);
            if (p == IntPtr.Zero) return null;
            var bytes = new byte[(int)len];
            Marshal.Copy(p, bytes, 0, bytes.Length);
            return bytes;
        }

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void lua_pushnil(IntPtr L);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void lua_pushnumber(IntPtr L, double n);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void xlua_pushinteger(IntPtr L, int n);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void xlua_pushint64(IntPtr L, long n);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "lua_pushboolean")]
        static extern void lua_pushboolean_(IntPtr L, int b);
        public static void lua_pushboolean(IntPtr L, bool b) { lua_pushboolean_(L, b ? 1 : 0); }
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr lua_pushlstring(IntPtr L, byte[] s, UIntPtr len);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void lua_pushlightuserdata(IntPtr L, IntPtr p);

        public static void lua_pushstring(IntPtr L, string s)
        {
            if (s == null) { lua_pushnil(L); return; }
            var bytes = Encoding.UTF8.GetBytes(s);
            lua_pushlstring(L, bytes, (UIntPtr)bytes.Length);
        }

        /// <summary>Binary-safe (lua_pushlstring).</summary>
        public static void lua_pushstring(IntPtr L, byte[] s)
        {
            if (s == null) { lua_pushnil(L); return; }
            lua_pushlstring(L, s, (UIntPtr)s.Length);
        }

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void lua_createtable(IntPtr L, int narr, int nrec);
        public static void lua_newtable(IntPtr L) { lua_createtable(L, 0, 0); }
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int lua_rawget(IntPtr L, int idx);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void lua_rawset(IntPtr L, int idx);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void xlua_rawgeti(IntPtr L, int idx, long n);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void xlua_rawseti(IntPtr L, int idx, long n);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern UIntPtr lua_rawlen(IntPtr L, int idx);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int lua_next(IntPtr L, int idx);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int lua_setmetatable(IntPtr L, int idx);

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int luaL_ref(IntPtr L, int t);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void luaL_unref(IntPtr L, int t, int r);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "xlua_getref")]
        public static extern void lua_getref(IntPtr L, int reference);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void xlua_getglobals(IntPtr L);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr xlua_getmainstate(IntPtr L);

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        static extern int lua_pcallk(IntPtr L, int nargs, int nresults, int errfunc, IntPtr ctx, IntPtr k);
        public static int lua_pcall(IntPtr L, int nargs, int nresults, int errfunc) { return lua_pcallk(L, nargs, nresults, errfunc, IntPtr.Zero, IntPtr.Zero); }
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void xlua_push_traceback(IntPtr L);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int xlua_loadbuffer(IntPtr L, byte[] buff, int size, [MarshalAs(UnmanagedType.LPUTF8Str)] string name);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int xlua_setenv(IntPtr L, int idx);

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int xlua_pgettable(IntPtr L, int idx);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int xlua_psettable(IntPtr L, int idx);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int xlua_psettable_bypath(IntPtr L, int idx, [MarshalAs(UnmanagedType.LPUTF8Str)] string path);

        // ---- C# functions and objects ------------------------------------------------------

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void xlua_push_csharp_function(IntPtr L, IntPtr fn, int n);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        static extern int xlua_csharp_str_error(IntPtr L, [MarshalAs(UnmanagedType.LPUTF8Str)] string msg);

        /// <summary>
        /// Only inside a C# function called from Lua, as `return luaL_error(L, msg)`: the error is
        /// raised by the C wrapper after the callback has returned.
        /// </summary>
        public static int luaL_error(IntPtr L, string message)
        {
            xlua_csharp_str_error(L, message);
            return 1;
        }

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void xlua_pushcsobj(IntPtr L, int key, int meta_ref, int need_cache, int cache_ref);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int xlua_tocsobj_safe(IntPtr L, int idx);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int xlua_gettypeid(IntPtr L, int idx);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int xlua_tryget_cachedud(IntPtr L, int key, int cache_ref);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr xlua_pushstruct(IntPtr L, uint size, int meta_ref);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int xlua_struct_data_offset();
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "xlua_is_eq_str")]
        static extern int xlua_is_eq_str_(IntPtr L, int idx, byte[] str, int len);
        public static bool xlua_is_eq_str(IntPtr L, int idx, string str)
        {
            var bytes = Encoding.UTF8.GetBytes(str);
            return xlua_is_eq_str_(L, idx, bytes, bytes.Length) != 0;
        }

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void xlua_gen_obj_indexer(IntPtr L);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void xlua_gen_obj_newindexer(IntPtr L);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void xlua_gen_cls_indexer(IntPtr L);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        public static extern void xlua_gen_cls_newindexer(IntPtr L);

        // ---- builtin modules (LuaEnvironment.AddBuildin) ----------------------------------

        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        static extern int xlua_open_lpeg(IntPtr L);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        static extern int xlua_open_rapidjson(IntPtr L);
        [DllImport(LUADLL, CallingConvention = CallingConvention.Cdecl)]
        static extern int xlua_open_pb(IntPtr L);

        /// <summary>
        /// A negative result from a native opener is turned into a Lua error carrying the message
        /// the opener left on top of the stack, whereas xLua's Load_PB, LoadRapidJson and LoadLPeg
        /// return the opener's result unchanged.
        /// </summary>
        static int OpenOrRaise(IntPtr L, int ret)
        {
            if (ret < 0) return luaL_error(L, lua_tostring(L, -1));
            return ret;
        }

        /// <summary>`pb` (lua-protobuf): no package serves it; a stand-in table that raises on use.</summary>
        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        public static int Load_PB(IntPtr L) { return OpenOrRaise(L, xlua_open_pb(L)); }

        /// <summary>`rapidjson`: Debian's lua-cjson (same encode/decode surface).</summary>
        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        public static int LoadRapidJson(IntPtr L) { return OpenOrRaise(L, xlua_open_rapidjson(L)); }

        /// <summary>`lpeg`: Debian's lua-lpeg.</summary>
        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        public static int LoadLPeg(IntPtr L) { return OpenOrRaise(L, xlua_open_lpeg(L)); }
    }
}
