// Stand-in for xLua's LuaEnv.cs: one Lua 5.3 state with xLua's loaders (AddLoader, AddBuildin),
// DoString/LoadString, NewTable, Global, the GC entry points and Dispose.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;
using XLua.LuaDLL;

namespace XLua
{
    public class LuaEnv : IDisposable
    {
        public delegate byte[] CustomLoader(ref string filepath);

        static readonly List<Action<LuaEnv, ObjectTranslator>> initers = new List<Action<LuaEnv, ObjectTranslator>>();

        public IntPtr L { get; private set; }
        internal ObjectTranslator translator;

        readonly List<CustomLoader> customLoaders = new List<CustomLoader>();
        readonly Dictionary<string, lua_CSFunction> buildin_initer = new Dictionary<string, lua_CSFunction>();
        readonly ConcurrentQueue<int> refQueue = new ConcurrentQueue<int>();

        const string init_xlua = @"
local searchers = package.searchers
table.insert(searchers, 2, CS.__xlua_buildin_searcher)
table.insert(searchers, 3, CS.__xlua_loader_searcher)
rawset(CS, '__xlua_buildin_searcher', nil)
rawset(CS, '__xlua_loader_searcher', nil)
-- as xLua in Unity: print goes to the log
local log, select, tostring, concat = CS.UnityEngine.Debug.Log, select, tostring, table.concat
function print(...)
    local t = {}
    for i = 1, select('#', ...) do t[i] = tostring((select(i, ...))) end
    log('LUA: ' .. concat(t, '\t'))
end
";

        public static void AddIniter(Action<LuaEnv, ObjectTranslator> initer)
        {
            initers.Add(initer);
        }

        public LuaEnv()
        {
            RuntimeHelpers.RunClassConstructor(typeof(ObjectTranslator).TypeHandle);
            L = Lua.luaL_newstate();
            Lua.luaL_openlibs(L);
            translator = new ObjectTranslator(this, L);
            ObjectTranslatorPool.Instance.Add(L, translator);

            int top = Lua.lua_gettop(L);
            Lua.xlua_getglobals(L);
            Lua.lua_pushstring(L, "CS");
            Lua.lua_rawget(L, -2);
            Lua.lua_pushstring(L, "__xlua_buildin_searcher");
            translator.PushCSFunction(L, BuildinSearcher);
            Lua.lua_rawset(L, -3);
            Lua.lua_pushstring(L, "__xlua_loader_searcher");
            translator.PushCSFunction(L, LoaderSearcher);
            Lua.lua_rawset(L, -3);
            Lua.lua_settop(L, top);

            foreach (var initer in initers.ToArray()) initer(this, translator);

            DoString(init_xlua, "Init");
        }

        public void AddLoader(CustomLoader loader)
        {
            customLoaders.Add(loader);
        }

        public void AddBuildin(string name, lua_CSFunction initer)
        {
            buildin_initer[name] = initer;
        }

        int BuildinSearcher(IntPtr L)
        {
            string name = Lua.lua_tostring(L, 1);
            lua_CSFunction initer;
            if (name != null && buildin_initer.TryGetValue(name, out initer))
            {
                translator.PushCSFunction(L, initer);
                return 1;
            }
            Lua.lua_pushstring(L, "\n\tno such builtin lib '" + name + "'");
            return 1;
        }

        /// <summary>Tries the loaders in order; a loader returning null hands on to the next.</summary>
        int LoaderSearcher(IntPtr L)
        {
            string filename = Lua.lua_tostring(L, 1);
            foreach (var loader in customLoaders)
            {
                string real = filename;
                byte[] bytes = loader(ref real);
                if (bytes != null)
                {
                    if (Lua.xlua_loadbuffer(L, bytes, bytes.Length, "@" + real) != 0)
                        return Lua.luaL_error(L, "error loading module " + filename + " from CustomLoader, " + Lua.lua_tostring(L, -1));
                    return 1;
                }
            }
            Lua.lua_pushstring(L, "\n\tno such file '" + filename + "' in CustomLoaders!");
            return 1;
        }

        public object[] DoString(string chunk, string chunkName = "chunk", LuaTable env = null)
        {
            return DoString(Encoding.UTF8.GetBytes(chunk), chunkName, env);
        }

        public object[] DoString(byte[] chunk, string chunkName = "chunk", LuaTable env = null)
        {
            IntPtr L = State;
            int oldTop = Lua.lua_gettop(L);
            Lua.xlua_push_traceback(L);
            int errFunc = oldTop + 1;
            if (Lua.xlua_loadbuffer(L, chunk, chunk.Length, chunkName) == 0)
            {
                if (env != null)
                {
                    env.push(L);
                    Lua.xlua_setenv(L, -2);
                }
                if (Lua.lua_pcall(L, 0, -1, errFunc) == 0)
                {
                    Lua.lua_remove(L, errFunc);
                    return translator.PopValues(L, oldTop);
                }
            }
            string err = Lua.lua_tostring(L, -1);
            Lua.lua_settop(L, oldTop);
            throw new LuaException(err);
        }

        public T LoadString<T>(byte[] chunk, string chunkName = "chunk", LuaTable env = null)
        {
            IntPtr L = State;
            int oldTop = Lua.lua_gettop(L);
            if (Lua.xlua_loadbuffer(L, chunk, chunk.Length, chunkName) != 0)
            {
                string err = Lua.lua_tostring(L, -1);
                Lua.lua_settop(L, oldTop);
                throw new LuaException(err);
            }
            if (env != null)
            {
                env.push(L);
                Lua.xlua_setenv(L, -2);
            }
            try
            {
                T result;
                translator.Get(L, -1, out result);
                return result;
            }
            finally
            {
                Lua.lua_settop(L, oldTop);
            }
        }

        public LuaTable Global
        {
            // Each read takes a new registry reference to the globals table and wraps it in a new
            // LuaTable, whereas xLua builds its Global table once, so repeated reads there give
            // the same object.
            get
            {
                IntPtr L = State;
                Lua.xlua_getglobals(L);
                return new LuaTable(Lua.luaL_ref(L, LuaIndexes.LUA_REGISTRYINDEX), this);
            }
        }

        public LuaTable NewTable()
        {
            IntPtr L = State;
            Lua.lua_newtable(L);
            return new LuaTable(Lua.luaL_ref(L, LuaIndexes.LUA_REGISTRYINDEX), this);
        }

        internal void EnqueueRelease(int reference)
        {
            refQueue.Enqueue(reference);
        }

        /// <summary>Releases the references of LuaBase objects collected by .NET since the last call.</summary>
        public void Tick()
        {
            IntPtr L = State;
            int r;
            while (refQueue.TryDequeue(out r)) Lua.luaL_unref(L, LuaIndexes.LUA_REGISTRYINDEX, r);
        }

        public bool GcStep(int data)
        {
            return Lua.lua_gc(State, LuaGCOptions.LUA_GCSTEP, data) != 0;
        }

        public void FullGc()
        {
            Lua.lua_gc(State, LuaGCOptions.LUA_GCCOLLECT, 0);
        }

        IntPtr State
        {
            get
            {
                if (L == IntPtr.Zero) throw new ObjectDisposedException("LuaEnv");
                return L;
            }
        }

        public void Dispose()
        {
            // The state is closed even while C# delegates still wrap Lua functions of it, whereas
            // xLua's Dispose throws InvalidOperationException in that case.
            if (L == IntPtr.Zero) return;
            IntPtr state = L;
            Lua.lua_close(state);
            ObjectTranslatorPool.Instance.Remove(state);
            L = IntPtr.Zero;
        }
    }
}
