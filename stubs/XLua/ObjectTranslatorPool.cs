// Stand-in for xLua's ObjectTranslatorPool: finds the translator of a Lua state (or of one of its
// coroutines, through the main thread).
using System;
using System.Collections.Generic;
using XLua.LuaDLL;

namespace XLua
{
    public class ObjectTranslatorPool
    {
        public static ObjectTranslatorPool Instance { get; } = new ObjectTranslatorPool();

        readonly Dictionary<IntPtr, ObjectTranslator> translators = new Dictionary<IntPtr, ObjectTranslator>();
        IntPtr lastPtr;
        ObjectTranslator last;

        public void Add(IntPtr L, ObjectTranslator translator)
        {
            // This stub keeps strong references; xLua's pool stores each translator through a
            // WeakReference.
            translators[L] = translator;
            lastPtr = L;
            last = translator;
        }

        public ObjectTranslator Find(IntPtr L)
        {
            if (L == lastPtr && last != null) return last;
            ObjectTranslator t;
            if (!translators.TryGetValue(L, out t))
            {
                if (!translators.TryGetValue(Lua.xlua_getmainstate(L), out t)) return null;
            }
            lastPtr = L;
            last = t;
            return t;
        }

        public void Remove(IntPtr L)
        {
            translators.Remove(L);
            lastPtr = IntPtr.Zero;
            last = null;
        }
    }
}
