// Stand-in for xLua's LuaBase.cs, LuaTable.cs, LuaFunction.cs and LuaException.cs: C# handles on
// Lua values (registry references), released by Dispose or, from the finalizer, at the next Tick.
using System;
using XLua.LuaDLL;

namespace XLua
{
    public class LuaException : Exception
    {
        public LuaException(string message) : base(message) { }
    }

    public abstract class LuaBase : IDisposable
    {
        protected bool disposed;
        protected readonly int luaReference;
        protected readonly LuaEnv luaEnv;

        protected LuaBase(int reference, LuaEnv luaenv)
        {
            luaReference = reference;
            luaEnv = luaenv;
        }

        ~LuaBase()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public virtual void Dispose(bool disposeManagedResources)
        {
            if (disposed) return;
            disposed = true;
            if (luaEnv == null || luaEnv.L == IntPtr.Zero) return;
            if (disposeManagedResources) Lua.luaL_unref(luaEnv.L, LuaIndexes.LUA_REGISTRYINDEX, luaReference);
            else luaEnv.EnqueueRelease(luaReference);
        }

        internal virtual void push(IntPtr L)
        {
            Lua.lua_getref(L, luaReference);
        }

        protected IntPtr State
        {
            get
            {
                if (disposed || luaEnv == null || luaEnv.L == IntPtr.Zero) throw new ObjectDisposedException(GetType().Name);
                return luaEnv.L;
            }
        }
    }

    public class LuaTable : LuaBase
    {
        public LuaTable(int reference, LuaEnv luaenv) : base(reference, luaenv) { }

        public void Get<TKey, TValue>(TKey key, out TValue value)
        {
            IntPtr L = State;
            var translator = luaEnv.translator;
            int oldTop = Lua.lua_gettop(L);
            Lua.lua_getref(L, luaReference);
            translator.Push(L, (object)key);
            if (Lua.xlua_pgettable(L, oldTop + 1) != 0)
            {
                string err = Lua.lua_tostring(L, -1);
                Lua.lua_settop(L, oldTop);
                throw new LuaException(err);
            }
            try
            {
                translator.Get(L, -1, out value);
            }
            finally
            {
                Lua.lua_settop(L, oldTop);
            }
        }

        public TValue Get<TKey, TValue>(TKey key)
        {
            TValue v;
            Get(key, out v);
            return v;
        }

        public TValue Get<TValue>(string key)
        {
            TValue v;
            Get(key, out v);
            return v;
        }

        public void Set<TKey, TValue>(TKey key, TValue value)
        {
            IntPtr L = State;
            var translator = luaEnv.translator;
            int oldTop = Lua.lua_gettop(L);
            Lua.lua_getref(L, luaReference);
            translator.Push(L, (object)key);
            translator.Push(L, (object)value);
            if (Lua.xlua_psettable(L, oldTop + 1) != 0)
            {
                string err = Lua.lua_tostring(L, -1);
                Lua.lua_settop(L, oldTop);
                throw new LuaException(err);
            }
            Lua.lua_settop(L, oldTop);
        }

        /// <summary>Sets t.a.b.c = val; the tables on the way must exist ("can not set value to ...").</summary>
        public void SetInPath<T>(string path, T val)
        {
            IntPtr L = State;
            int oldTop = Lua.lua_gettop(L);
            Lua.lua_getref(L, luaReference);
            luaEnv.translator.Push(L, (object)val);
            if (Lua.xlua_psettable_bypath(L, oldTop + 1, path) != 0)
            {
                string err = Lua.lua_tostring(L, -1);
                Lua.lua_settop(L, oldTop);
                throw new LuaException(err);
            }
            Lua.lua_settop(L, oldTop);
        }

        public override string ToString()
        {
            return "table :" + luaReference;
        }
    }

    public class LuaFunction : LuaBase
    {
        public LuaFunction(int reference, LuaEnv luaenv) : base(reference, luaenv) { }

        /// <summary>The results, or null when the function returns none. A Lua error throws LuaException.</summary>
        public object[] Call(params object[] args)
        {
            return Call(args, null);
        }

        public object[] Call(object[] args, Type[] returnTypes)
        {
            IntPtr L = State;
            var translator = luaEnv.translator;
            int oldTop = Lua.lua_gettop(L);
            Lua.xlua_push_traceback(L);
            int errFunc = oldTop + 1;
            Lua.lua_getref(L, luaReference);
            int n = 0;
            if (args != null)
            {
                foreach (var a in args) translator.Push(L, a);
                n = args.Length;
            }
            if (Lua.lua_pcall(L, n, -1, errFunc) != 0)
            {
                string err = Lua.lua_tostring(L, -1);
                Lua.lua_settop(L, oldTop);
                throw new LuaException(err);
            }
            Lua.lua_remove(L, errFunc);
            try
            {
                return translator.PopValues(L, oldTop, returnTypes);
            }
            finally
            {
                Lua.lua_settop(L, oldTop);
            }
        }

        public override string ToString()
        {
            return "function :" + luaReference;
        }
    }
}
