/*
 * Stand-in for xLua's native library (libxlua): the few helpers that plain Lua 5.3 lacks, written
 * over Debian's liblua5.3 and built by Program.csproj into libxlua.so beside the assemblies.
 * XLua.LuaDLL.Lua (stubs/XLua/LuaDLL.cs) imports these and the plain lua_* functions from here.
 *
 * Every C# function reaches Lua through csharp_function_wrap: the managed callback returns first,
 * then the wrapper raises the Lua error that the callback asked for (xlua_csharp_str_error), so a
 * longjmp never crosses managed frames.
 */
#include <stddef.h>
#include <string.h>
#include <dlfcn.h>
#include <lua.h>
#include <lauxlib.h>
#include <lualib.h>

#define LUA_API_X __attribute__((visibility("default")))

/* A struct pushed by value: xLua's layout {fake_id = -1, len, data}. */
typedef struct {
    int fake_id;
    unsigned int len;
    char data[1];
} CSharpStruct;

/* ---- C# functions ---------------------------------------------------------------------- */

static int csharp_function_wrap(lua_State *L) {
    lua_CFunction fn = (lua_CFunction)lua_touserdata(L, lua_upvalueindex(1));
    int ret = fn(L);
    if (lua_toboolean(L, lua_upvalueindex(2))) {
        lua_pushboolean(L, 0);
        lua_replace(L, lua_upvalueindex(2));
        return lua_error(L);
    }
    return ret;
}

/* Pushes fn as a Lua function; n values on the stack become its upvalues 3..n+2. */
LUA_API_X void xlua_push_csharp_function(lua_State *L, lua_CFunction fn, int n) {
    lua_pushlightuserdata(L, (void *)fn);
    lua_pushboolean(L, 0);
    if (n > 0) {
        lua_insert(L, -n - 2);
        lua_insert(L, -n - 2);
    }
    lua_pushcclosure(L, csharp_function_wrap, 2 + n);
}

/* Called by C# luaL_error inside a callback: marks the error; the wrapper raises it on return. */
LUA_API_X int xlua_csharp_str_error(lua_State *L, const char *msg) {
    lua_pushboolean(L, 1);
    lua_replace(L, lua_upvalueindex(2));
    lua_pushstring(L, msg);
    return 1;
}

LUA_API_X int xlua_upvalueindex(int n) { return lua_upvalueindex(2 + n); }

/* ---- plain helpers ------------------------------------------------------------------------ */

LUA_API_X int xlua_get_registry_index(void) { return LUA_REGISTRYINDEX; }
LUA_API_X int xlua_tointeger(lua_State *L, int idx) { return (int)lua_tointeger(L, idx); }
LUA_API_X void xlua_pushinteger(lua_State *L, int n) { lua_pushinteger(L, n); }
LUA_API_X void xlua_pushint64(lua_State *L, long long n) { lua_pushinteger(L, (lua_Integer)n); }
LUA_API_X long long xlua_toint64(lua_State *L, int idx) {
    int isnum = 0;
    lua_Integer i = lua_tointegerx(L, idx, &isnum);
    if (isnum) return (long long)i;
    return (long long)lua_tonumber(L, idx);
}
LUA_API_X int xlua_isinteger(lua_State *L, int idx) { return lua_isinteger(L, idx); }
LUA_API_X void xlua_rawseti(lua_State *L, int idx, long long n) { lua_rawseti(L, idx, (lua_Integer)n); }
LUA_API_X void xlua_rawgeti(lua_State *L, int idx, long long n) { lua_rawgeti(L, idx, (lua_Integer)n); }
LUA_API_X void xlua_getref(lua_State *L, int ref) { lua_rawgeti(L, LUA_REGISTRYINDEX, ref); }
LUA_API_X void xlua_getglobals(lua_State *L) { lua_rawgeti(L, LUA_REGISTRYINDEX, LUA_RIDX_GLOBALS); }
LUA_API_X lua_State *xlua_getmainstate(lua_State *L) {
    lua_State *main;
    lua_rawgeti(L, LUA_REGISTRYINDEX, LUA_RIDX_MAINTHREAD);
    main = lua_tothread(L, -1);
    lua_pop(L, 1);
    return main;
}

LUA_API_X int xlua_is_eq_str(lua_State *L, int idx, const char *str, int len) {
    size_t l;
    const char *s;
    if (lua_type(L, idx) != LUA_TSTRING) return 0;
    s = lua_tolstring(L, idx, &l);
    return l == (size_t)len && memcmp(s, str, l) == 0;
}

/* The type id of an object or struct userdata: [1] of its metatable, or -1. */
LUA_API_X int xlua_gettypeid(lua_State *L, int idx) {
    int type_id = -1;
    if (lua_type(L, idx) == LUA_TUSERDATA && lua_getmetatable(L, idx)) {
        if (lua_rawgeti(L, -1, 1) == LUA_TNUMBER) type_id = (int)lua_tointeger(L, -1);
        lua_pop(L, 2);
    }
    return type_id;
}

/* ---- C# objects and structs --------------------------------------------------------------- */

LUA_API_X void xlua_pushcsobj(lua_State *L, int key, int meta_ref, int need_cache, int cache_ref) {
    int *p = (int *)lua_newuserdata(L, sizeof(int));
    *p = key;
    lua_rawgeti(L, LUA_REGISTRYINDEX, meta_ref);
    lua_setmetatable(L, -2);
    if (need_cache) {
        lua_rawgeti(L, LUA_REGISTRYINDEX, cache_ref);
        lua_pushvalue(L, -2);
        lua_rawseti(L, -2, key);
        lua_pop(L, 1);
    }
}

/* The object index of a C# object userdata (one whose metatable has a type id), else -1. */
LUA_API_X int xlua_tocsobj_safe(lua_State *L, int idx) {
    int *p;
    if (xlua_gettypeid(L, idx) == -1) return -1;
    p = (int *)lua_touserdata(L, idx);
    return p ? *p : -1;
}

LUA_API_X int xlua_tryget_cachedud(lua_State *L, int key, int cache_ref) {
    lua_rawgeti(L, LUA_REGISTRYINDEX, cache_ref);
    if (lua_rawgeti(L, -1, key) != LUA_TNIL) {
        lua_remove(L, -2);
        return 1;
    }
    lua_pop(L, 2);
    return 0;
}

LUA_API_X void *xlua_pushstruct(lua_State *L, unsigned int size, int meta_ref) {
    CSharpStruct *css = (CSharpStruct *)lua_newuserdata(L, size + sizeof(int) + sizeof(unsigned int));
    css->fake_id = -1;
    css->len = size;
    lua_rawgeti(L, LUA_REGISTRYINDEX, meta_ref);
    lua_setmetatable(L, -2);
    return css;
}

LUA_API_X int xlua_struct_data_offset(void) { return (int)offsetof(CSharpStruct, data); }

/* ---- indexers built by Utils.EndObjectRegister / EndClassRegister ------------------------- */

/* upvalues: methods, getters, fallback(obj, key). */
static int obj_indexer(lua_State *L) {
    if (!lua_isnil(L, lua_upvalueindex(1))) {
        lua_pushvalue(L, 2);
        if (lua_rawget(L, lua_upvalueindex(1)) != LUA_TNIL) return 1;
        lua_pop(L, 1);
    }
    if (!lua_isnil(L, lua_upvalueindex(2))) {
        lua_pushvalue(L, 2);
        if (lua_rawget(L, lua_upvalueindex(2)) != LUA_TNIL) {
            lua_pushvalue(L, 1);
            lua_call(L, 1, 1);
            return 1;
        }
        lua_pop(L, 1);
    }
    if (!lua_isnil(L, lua_upvalueindex(3))) {
        lua_pushvalue(L, lua_upvalueindex(3));
        lua_pushvalue(L, 1);
        lua_pushvalue(L, 2);
        lua_call(L, 2, 1);
        return 1;
    }
    lua_pushnil(L);
    return 1;
}

/* upvalues: setters, fallback(obj, key, value). */
static int obj_newindexer(lua_State *L) {
    if (!lua_isnil(L, lua_upvalueindex(1))) {
        lua_pushvalue(L, 2);
        if (lua_rawget(L, lua_upvalueindex(1)) != LUA_TNIL) {
            lua_pushvalue(L, 1);
            lua_pushvalue(L, 3);
            lua_call(L, 2, 0);
            return 0;
        }
        lua_pop(L, 1);
    }
    if (!lua_isnil(L, lua_upvalueindex(2))) {
        lua_pushvalue(L, lua_upvalueindex(2));
        lua_pushvalue(L, 1);
        lua_pushvalue(L, 2);
        lua_pushvalue(L, 3);
        lua_call(L, 3, 0);
        return 0;
    }
    return luaL_error(L, "cannot set field %s", lua_tostring(L, 2));
}

/* Class tables. upvalues: getters, fallback(cls, key). Getters take no arguments. */
static int cls_indexer(lua_State *L) {
    if (!lua_isnil(L, lua_upvalueindex(1))) {
        lua_pushvalue(L, 2);
        if (lua_rawget(L, lua_upvalueindex(1)) != LUA_TNIL) {
            lua_call(L, 0, 1);
            return 1;
        }
        lua_pop(L, 1);
    }
    if (!lua_isnil(L, lua_upvalueindex(2))) {
        lua_pushvalue(L, lua_upvalueindex(2));
        lua_pushvalue(L, 1);
        lua_pushvalue(L, 2);
        lua_call(L, 2, 1);
        return 1;
    }
    lua_pushnil(L);
    return 1;
}

/* upvalues: setters, fallback(cls, key, value). Setters take the value only. */
static int cls_newindexer(lua_State *L) {
    if (!lua_isnil(L, lua_upvalueindex(1))) {
        lua_pushvalue(L, 2);
        if (lua_rawget(L, lua_upvalueindex(1)) != LUA_TNIL) {
            lua_pushvalue(L, 3);
            lua_call(L, 1, 0);
            return 0;
        }
        lua_pop(L, 1);
    }
    if (!lua_isnil(L, lua_upvalueindex(2))) {
        lua_pushvalue(L, lua_upvalueindex(2));
        lua_pushvalue(L, 1);
        lua_pushvalue(L, 2);
        lua_pushvalue(L, 3);
        lua_call(L, 3, 0);
        return 0;
    }
    return luaL_error(L, "cannot set static field %s", lua_tostring(L, 2));
}

/* Each takes its upvalues from the top of the stack and leaves the closure there. */
LUA_API_X void xlua_gen_obj_indexer(lua_State *L) { lua_pushcclosure(L, obj_indexer, 3); }
LUA_API_X void xlua_gen_obj_newindexer(lua_State *L) { lua_pushcclosure(L, obj_newindexer, 2); }
LUA_API_X void xlua_gen_cls_indexer(lua_State *L) { lua_pushcclosure(L, cls_indexer, 2); }
LUA_API_X void xlua_gen_cls_newindexer(lua_State *L) { lua_pushcclosure(L, cls_newindexer, 2); }

/* ---- protected table access for C# (metamethods may raise errors) ------------------------ */

static int c_gettable(lua_State *L) { lua_gettable(L, 1); return 1; }
static int c_settable(lua_State *L) { lua_settable(L, 1); return 0; }

/* table at idx, key on top: replaced by the value. Non-zero status leaves the message. */
LUA_API_X int xlua_pgettable(lua_State *L, int idx) {
    int top = lua_gettop(L);
    idx = lua_absindex(L, idx);
    lua_pushcfunction(L, c_gettable);
    lua_pushvalue(L, idx);
    lua_pushvalue(L, top);
    lua_remove(L, top);
    return lua_pcall(L, 2, 1, 0);
}

/* table at idx, key and value on top: both popped. */
LUA_API_X int xlua_psettable(lua_State *L, int idx) {
    int top = lua_gettop(L);
    idx = lua_absindex(L, idx);
    lua_pushcfunction(L, c_settable);
    lua_pushvalue(L, idx);
    lua_pushvalue(L, top - 1);
    lua_pushvalue(L, top);
    lua_remove(L, top);
    lua_remove(L, top - 1);
    return lua_pcall(L, 3, 0, 0);
}

/* upvalue-free helpers: (table, path[, value]) */
static int c_gettable_bypath(lua_State *L) {
    const char *path = lua_tostring(L, 2);
    const char *dot;
    lua_pushvalue(L, 1);
    while ((dot = strchr(path, '.')) != NULL) {
        lua_pushlstring(L, path, dot - path);
        lua_gettable(L, -2);
        if (lua_type(L, -1) != LUA_TTABLE) {
            lua_pushnil(L);
            return 1;
        }
        lua_remove(L, -2);
        path = dot + 1;
    }
    lua_getfield(L, -1, path);
    return 1;
}

static int c_settable_bypath(lua_State *L) {
    const char *path = lua_tostring(L, 2);
    const char *dot;
    lua_pushvalue(L, 1);
    while ((dot = strchr(path, '.')) != NULL) {
        lua_pushlstring(L, path, dot - path);
        lua_gettable(L, -2);
        if (lua_type(L, -1) != LUA_TTABLE)
            return luaL_error(L, "can not set value to %s", lua_tostring(L, 2));
        lua_remove(L, -2);
        path = dot + 1;
    }
    lua_pushvalue(L, 3);
    lua_setfield(L, -2, path);
    return 0;
}

/* table at idx: pushes table[path] (dotted). */
LUA_API_X int xlua_pgettable_bypath(lua_State *L, int idx, const char *path) {
    idx = lua_absindex(L, idx);
    lua_pushcfunction(L, c_gettable_bypath);
    lua_pushvalue(L, idx);
    lua_pushstring(L, path);
    return lua_pcall(L, 2, 1, 0);
}

/* table at idx, value on top (popped): table[path] = value; intermediate tables must exist. */
LUA_API_X int xlua_psettable_bypath(lua_State *L, int idx, const char *path) {
    int top = lua_gettop(L);
    idx = lua_absindex(L, idx);
    lua_pushcfunction(L, c_settable_bypath);
    lua_pushvalue(L, idx);
    lua_pushstring(L, path);
    lua_pushvalue(L, top);
    lua_remove(L, top);
    return lua_pcall(L, 3, 0, 0);
}

/* ---- error handler and loading ------------------------------------------------------------ */

static int error_traceback(lua_State *L) {
    const char *msg = lua_tostring(L, 1);
    if (msg == NULL) {
        if (luaL_callmeta(L, 1, "__tostring") && lua_type(L, -1) == LUA_TSTRING) return 1;
        msg = lua_pushfstring(L, "(error object is a %s value)", luaL_typename(L, 1));
    }
    luaL_traceback(L, L, msg, 1);
    return 1;
}

LUA_API_X void xlua_push_traceback(lua_State *L) { lua_pushcfunction(L, error_traceback); }

LUA_API_X int xlua_loadbuffer(lua_State *L, const char *buff, int size, const char *name) {
    return luaL_loadbufferx(L, buff, (size_t)size, name, NULL);
}

/* Sets the first upvalue (_ENV) of the function at idx to the value on top (popped). */
LUA_API_X int xlua_setenv(lua_State *L, int idx) {
    return lua_setupvalue(L, idx, 1) != NULL;
}

/* ---- builtin modules: lpeg and rapidjson (lua-cjson) from Debian; pb is a stand-in --------- */

static int open_from(lua_State *L, const char *lib, const char *sym, const char *what) {
    void *h;
    lua_CFunction f;
    /* the Debian modules take the Lua API from the global scope: make liblua5.3 global first */
    dlopen("liblua5.3.so.0", RTLD_NOW | RTLD_GLOBAL | RTLD_NOLOAD);
    h = dlopen(lib, RTLD_NOW | RTLD_GLOBAL);
    f = h ? (lua_CFunction)dlsym(h, sym) : NULL;
    if (f == NULL) {
        lua_pushfstring(L, "%s is not available (%s)", what, dlerror());
        return -1;
    }
    return f(L);
}

/* These return -1 with a message on top when the library is missing (the C# side raises it). */
LUA_API_X int xlua_open_lpeg(lua_State *L) {
    return open_from(L, "liblua5.3-lpeg.so.2", "luaopen_lpeg", "lpeg (Debian package lua-lpeg)");
}

/* rapidjson's encode/decode surface, served by lua-cjson. */
LUA_API_X int xlua_open_rapidjson(lua_State *L) {
    return open_from(L, "liblua5.3-cjson.so.0", "luaopen_cjson", "rapidjson (Debian package lua-cjson)");
}

static int pb_missing(lua_State *L) {
    return luaL_error(L, "pb: lua-protobuf is not in this build (stand-in module), field '%s'",
                      lua_tostring(L, 2));
}

/* No package serves lua-protobuf: `pb` is a stand-in table whose every field raises an error. */
LUA_API_X int xlua_open_pb(lua_State *L) {
    lua_newtable(L);
    lua_newtable(L);
    lua_pushcfunction(L, pb_missing);
    lua_setfield(L, -2, "__index");
    lua_setmetatable(L, -2);
    return 1;
}
