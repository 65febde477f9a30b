// Stand-in for the core part of xLua's ObjectTranslator (ObjectTranslator.cs, ObjectCasters.cs,
// ObjectPool.cs, Utils.ReflectionWrap): C# objects as Lua userdata, Lua values as C# objects, the
// `CS` table, type registration (generated wraps through DelayWrapLoader, other types by
// reflection) and Lua functions as C# delegates. The generated partials are in src/XLua.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using XLua.LuaDLL;

namespace XLua
{
    public partial class ObjectTranslator
    {
        // Explicit, so that the static registration fields of the generated partials run before
        // the first instance is built (.NET skips them otherwise: beforefieldinit).
        static ObjectTranslator() { }

        public enum LOGLEVEL { NO, INFO, WARN, ERROR }

        public delegate void GetFunc<T>(IntPtr L, int idx, out T val);

        internal readonly LuaEnv luaEnv;
        public readonly ObjectCasters objectCasters;

        readonly List<object> objects = new List<object>();
        readonly Stack<int> freeSlots = new Stack<int>();
        readonly Dictionary<object, int> reverseMap = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);
        readonly int cacheRef;
        readonly int csMetaRef;
        readonly int csRef;

        readonly Dictionary<Type, int> typeIdMap = new Dictionary<Type, int>();
        readonly Dictionary<int, Type> typeMap = new Dictionary<int, Type>();
        readonly Dictionary<Type, int> clsRefMap = new Dictionary<Type, int>();
        readonly Dictionary<Type, Action<IntPtr>> delayWrap = new Dictionary<Type, Action<IntPtr>>();
        readonly HashSet<Type> loading = new HashSet<Type>();
        readonly Dictionary<Type, Action<IntPtr, object>> customPush = new Dictionary<Type, Action<IntPtr, object>>();
        readonly Dictionary<Type, Func<IntPtr, int, object>> customGet = new Dictionary<Type, Func<IntPtr, int, object>>();
        readonly Dictionary<string, int> memberFuncRefs = new Dictionary<string, int>();
        readonly Dictionary<(IntPtr, Type), WeakReference<Delegate>> delegateCache = new Dictionary<(IntPtr, Type), WeakReference<Delegate>>();
        // Delegates handed to native code must stay alive as long as the Lua state.
        readonly List<Delegate> keepAlive = new List<Delegate>();
        Dictionary<string, Type> typesByName;
        Dictionary<string, List<Type>> genericsByName;
        int assemblyCount;

        public ObjectTranslator(LuaEnv luaenv, IntPtr L)
        {
            luaEnv = luaenv;
            objectCasters = new ObjectCasters(this);

            // cache: object index -> userdata, weak values
            Lua.lua_newtable(L);
            Lua.lua_newtable(L);
            Lua.lua_pushstring(L, "__mode");
            Lua.lua_pushstring(L, "v");
            Lua.lua_rawset(L, -3);
            Lua.lua_setmetatable(L, -2);
            cacheRef = Lua.luaL_ref(L, LuaIndexes.LUA_REGISTRYINDEX);

            // CS: namespaces resolve lazily through import_type
            Lua.lua_newtable(L);
            SetFunc(L, -1, "__index", CsIndex);
            SetFunc(L, -1, "__newindex", L2 => Lua.luaL_error(L2, "No such type: " + NamespaceOf(L2, 1) + "." + Lua.lua_tostring(L2, 2)));
            SetFunc(L, -1, "__call", L2 => Lua.luaL_error(L2, "No such type: " + NamespaceOf(L2, 1)));
            csMetaRef = Lua.luaL_ref(L, LuaIndexes.LUA_REGISTRYINDEX);
            Lua.lua_newtable(L);
            Lua.lua_getref(L, csMetaRef);
            Lua.lua_setmetatable(L, -2);
            Lua.lua_pushvalue(L, -1);
            csRef = Lua.luaL_ref(L, LuaIndexes.LUA_REGISTRYINDEX);
            Lua.xlua_getglobals(L);
            Lua.lua_pushstring(L, "CS");
            Lua.lua_pushvalue(L, -3);
            Lua.lua_rawset(L, -3);
            Lua.lua_pop(L, 2);

            // typeof(CS.X) -> System.Type
            Lua.xlua_getglobals(L);
            // typeof here is a C# function that raises an error for anything but a class table,
            // whereas xLua defines typeof in Lua as returning t.UnderlyingSystemType.
            SetFunc(L, -1, "typeof", L2 =>
            {
                Type t = ClassTableType(L2, 1);
                if (t == null) return Lua.luaL_error(L2, "typeof: not a C# type");
                Push(L2, t);
                return 1;
            });
            Lua.lua_pop(L, 1);
        }

        // ---- C# functions -----------------------------------------------------------------

        /// <summary>
        /// Pushes f as a Lua function. A managed exception becomes a Lua error raised by the C
        /// wrapper after f has returned (never a longjmp through managed frames).
        /// </summary>
        public void PushCSFunction(IntPtr L, lua_CSFunction f)
        {
            lua_CSFunction safe = L2 =>
            {
                try
                {
                    return f(L2);
                }
                catch (Exception e)
                {
                    if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                    return Lua.luaL_error(L2, "c# exception:" + e);
                }
            };
            keepAlive.Add(safe);
            Lua.xlua_push_csharp_function(L, System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(safe), 0);
        }

        void SetFunc(IntPtr L, int tableIdx, string name, lua_CSFunction f)
        {
            tableIdx = Lua.lua_absindex(L, tableIdx);
            Lua.lua_pushstring(L, name);
            PushCSFunction(L, f);
            Lua.lua_rawset(L, tableIdx);
        }

        int RefCSFunction(IntPtr L, lua_CSFunction f)
        {
            PushCSFunction(L, f);
            return Lua.luaL_ref(L, LuaIndexes.LUA_REGISTRYINDEX);
        }

        // ---- the CS table -----------------------------------------------------------------

        static string NamespaceOf(IntPtr L, int idx)
        {
            Lua.lua_pushstring(L, ".fqn");
            Lua.lua_rawget(L, idx);
            string s = Lua.lua_tostring(L, -1);
            Lua.lua_pop(L, 1);
            return s;
        }

        int CsIndex(IntPtr L)
        {
            string key = Lua.lua_tostring(L, 2);
            if (key == null) { Lua.lua_pushnil(L); return 1; }
            string ns = NamespaceOf(L, 1);
            string fqn = ns == null ? key : ns + "." + key;
            Type type = FindType(fqn);
            if (type != null)
            {
                PushClassTable(L, type);
                return 1;
            }
            List<Type> generics;
            if (genericsByName.TryGetValue(fqn, out generics))
            {
                PushGenericType(L, generics);
                return 1;
            }
            PushNamespace(L, fqn);
            Lua.lua_pushstring(L, key);
            Lua.lua_pushvalue(L, -2);
            Lua.lua_rawset(L, 1);
            return 1;
        }

        /// <summary>A table that, called with class tables, gives the class table of the constructed type.</summary>
        void PushGenericType(IntPtr L, List<Type> defs)
        {
            Lua.lua_newtable(L);
            Lua.lua_newtable(L);
            SetFunc(L, -1, "__call", L2 =>
            {
                int n = Lua.lua_gettop(L2) - 1;
                var args = new Type[n];
                for (int i = 0; i < n; i++)
                {
                    args[i] = ClassTableType(L2, i + 2);
                    if (args[i] == null) return Lua.luaL_error(L2, "generic type arguments must be C# types");
                }
                var def = defs.FirstOrDefault(d => d.GetGenericArguments().Length == n);
                if (def == null) return Lua.luaL_error(L2, "no generic type " + defs[0].FullName + " with " + n + " arguments");
                PushClassTable(L2, def.MakeGenericType(args));
                return 1;
            });
            Lua.lua_setmetatable(L, -2);
        }

        void PushNamespace(IntPtr L, string fqn)
        {
            Lua.lua_newtable(L);
            Lua.lua_pushstring(L, ".fqn");
            Lua.lua_pushstring(L, fqn);
            Lua.lua_rawset(L, -3);
            Lua.lua_getref(L, csMetaRef);
            Lua.lua_setmetatable(L, -2);
        }

        internal Type FindType(string fqn)
        {
            var assemblies = AppDomain.CurrentDomain.GetAssemblies();
            if (typesByName == null || assemblies.Length != assemblyCount)
            {
                assemblyCount = assemblies.Length;
                typesByName = new Dictionary<string, Type>();
                genericsByName = new Dictionary<string, List<Type>>();
                foreach (var a in assemblies)
                {
                    Type[] types;
                    try { types = a.GetTypes(); }
                    catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                    catch { continue; }
                    foreach (var t in types)
                    {
                        if (t.FullName == null) continue;
                        if (!(t.IsPublic || t.IsNestedPublic)) continue;
                        if (t.IsGenericTypeDefinition)
                        {
                            // List`1 is reached as CS...List(CS.T)
                            string gname = t.FullName.Substring(0, t.FullName.IndexOf('`')).Replace('+', '.');
                            List<Type> defs;
                            if (!genericsByName.TryGetValue(gname, out defs)) genericsByName[gname] = defs = new List<Type>();
                            defs.Add(t);
                            continue;
                        }
                        var name = t.FullName.Replace('+', '.');
                        if (!typesByName.ContainsKey(name)) typesByName.Add(name, t);
                    }
                }
            }
            Type found;
            return typesByName.TryGetValue(fqn, out found) ? found : null;
        }

        /// <summary>Places the class table (on top) at its CS path; nested types under their declaring type.</summary>
        void SetCSTable(IntPtr L, Type type, int clsIdx)
        {
            clsIdx = Lua.lua_absindex(L, clsIdx);
            List<string> path;
            if (type.IsNested)
            {
                PushClassTable(L, type.DeclaringType);
                path = new List<string> { type.Name };
            }
            else
            {
                Lua.lua_getref(L, csRef);
                path = new List<string>();
                string fqn = "";
                if (!string.IsNullOrEmpty(type.Namespace)) path.AddRange(type.Namespace.Split('.'));
                path.Add(type.Name);
                for (int i = 0; i < path.Count - 1; i++)
                {
                    fqn = i == 0 ? path[i] : fqn + "." + path[i];
                    Lua.lua_pushstring(L, path[i]);
                    Lua.lua_rawget(L, -2);
                    if (Lua.lua_type(L, -1) != LuaTypes.LUA_TTABLE)
                    {
                        Lua.lua_pop(L, 1);
                        PushNamespace(L, fqn);
                        Lua.lua_pushstring(L, path[i]);
                        Lua.lua_pushvalue(L, -2);
                        Lua.lua_rawset(L, -4);
                    }
                    Lua.lua_remove(L, -2);
                }
            }
            Lua.lua_pushstring(L, path[path.Count - 1]);
            Lua.lua_pushvalue(L, clsIdx);
            Lua.lua_rawset(L, -3);
            Lua.lua_pop(L, 1);
        }

        Type ClassTableType(IntPtr L, int idx)
        {
            if (Lua.lua_type(L, idx) != LuaTypes.LUA_TTABLE) return null;
            idx = Lua.lua_absindex(L, idx);
            Lua.lua_pushstring(L, "UnderlyingSystemType");
            Lua.lua_rawget(L, idx);
            Type t = Lua.lua_type(L, -1) == LuaTypes.LUA_TUSERDATA ? FastGetCSObj(L, -1) as Type : null;
            Lua.lua_pop(L, 1);
            return t;
        }

        // ---- type registration ------------------------------------------------------------

        public void DelayWrapLoader(Type type, Action<IntPtr> loader)
        {
            delayWrap[type] = loader;
        }

        void EnsureRegistered(IntPtr L, Type type)
        {
            if (typeIdMap.ContainsKey(type) && clsRefMap.ContainsKey(type)) return;
            if (loading.Contains(type)) return;
            loading.Add(type);
            try
            {
                Action<IntPtr> loader;
                if (delayWrap.TryGetValue(type, out loader))
                {
                    int top = Lua.lua_gettop(L);
                    loader(L);
                    Lua.lua_settop(L, top);
                }
                if (!typeIdMap.ContainsKey(type))
                {
                    Utils.BeginObjectRegister(type, L, this, 0, 0, 0, 0);
                    Utils.EndObjectRegister(type, L, this, null, null, null, null, null);
                }
                if (!clsRefMap.ContainsKey(type))
                {
                    Utils.BeginClassRegister(type, L, null, 0, 0, 0);
                    Utils.EndClassRegister(type, L, this);
                }
            }
            finally
            {
                loading.Remove(type);
            }
        }

        public int getTypeId(IntPtr L, Type type, out bool is_first, LOGLEVEL log_level = LOGLEVEL.WARN)
        {
            is_first = !typeIdMap.ContainsKey(type);
            EnsureRegistered(L, type);
            return typeIdMap[type];
        }

        internal void PushClassTable(IntPtr L, Type type)
        {
            EnsureRegistered(L, type);
            int r;
            if (clsRefMap.TryGetValue(type, out r)) Lua.lua_getref(L, r);
            else Lua.lua_pushnil(L);
        }

        /// <summary>Utils.BeginObjectRegister: the type's metatable, with [1] = type id.</summary>
        internal int NewObjectMeta(IntPtr L, Type type)
        {
            Lua.lua_newtable(L);
            Lua.lua_pushvalue(L, -1);
            int typeId = Lua.luaL_ref(L, LuaIndexes.LUA_REGISTRYINDEX);
            Lua.xlua_pushinteger(L, typeId);
            Lua.xlua_rawseti(L, -2, 1);
            typeIdMap[type] = typeId;
            typeMap[typeId] = type;
            SetFunc(L, -1, "__gc", GcMeta);
            SetFunc(L, -1, "__tostring", L2 =>
            {
                object o = FastGetCSObj(L2, 1);
                Lua.lua_pushstring(L2, o == null ? "null" : o.ToString());
                return 1;
            });
            foreach (var op in new[] { "__add:op_Addition", "__sub:op_Subtraction", "__mul:op_Multiply", "__div:op_Division", "__unm:op_UnaryNegation", "__eq:op_Equality", "__lt:op_LessThan", "__le:op_LessThanOrEqual" })
            {
                var parts = op.Split(':');
                string opName = parts[1];
                if (type.GetMethods(BindingFlags.Public | BindingFlags.Static).Any(m => m.Name == opName))
                    SetFunc(L, -1, parts[0], L2 => CallOperator(L2, type, opName));
            }
            if (typeof(Delegate).IsAssignableFrom(type))
                SetFunc(L, -1, "__call", L2 => CallDelegate(L2));
            return typeId;
        }

        int GcMeta(IntPtr L)
        {
            int udata = Lua.xlua_tocsobj_safe(L, 1);
            if (udata >= 0 && udata < objects.Count)
            {
                object o = objects[udata];
                objects[udata] = null;
                freeSlots.Push(udata);
                int cur;
                if (o != null && reverseMap.TryGetValue(o, out cur) && cur == udata) reverseMap.Remove(o);
            }
            return 0;
        }

        internal void RegisterClassRef(Type type, int clsRef)
        {
            clsRefMap[type] = clsRef;
        }

        internal void FinishClass(IntPtr L, Type type, int clsIdx)
        {
            SetCSTable(L, type, clsIdx);
        }

        // ---- reflection members -----------------------------------------------------------

        const BindingFlags InstanceFlags = BindingFlags.Public | BindingFlags.Instance;
        const BindingFlags StaticFlags = BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy;

        /// <summary>__index fallback of an object: members of its runtime type by reflection.</summary>
        internal int ObjIndexFallback(IntPtr L)
        {
            object obj = FastGetCSObj(L, 1);
            if (obj == null) return Lua.luaL_error(L, "attempt to index a null C# object");
            Type type = obj.GetType();
            if (Lua.lua_type(L, 2) == LuaTypes.LUA_TNUMBER)
            {
                int i = Lua.xlua_tointeger(L, 2);
                if (obj is Array arr) { Push(L, arr.GetValue(i)); return 1; }
                if (obj is IList list) { Push(L, list[i]); return 1; }
                Lua.lua_pushnil(L);
                return 1;
            }
            string name = Lua.lua_tostring(L, 2);
            if (name == null) { Lua.lua_pushnil(L); return 1; }
            if (obj is IDictionary dict && !HasMember(type, name, InstanceFlags))
            {
                var keyType = type.IsGenericType ? type.GetGenericArguments()[0] : typeof(object);
                object key = GetObject(L, 2, keyType);
                Push(L, dict.Contains(key) ? dict[key] : null);
                return 1;
            }
            var field = type.GetField(name, InstanceFlags);
            if (field != null) { Push(L, field.GetValue(obj)); return 1; }
            var prop = type.GetProperties(InstanceFlags).FirstOrDefault(p => p.Name == name && p.GetIndexParameters().Length == 0);
            if (prop != null && prop.CanRead) { Push(L, prop.GetValue(obj)); return 1; }
            if (PushMethod(L, type, name, false)) return 1;
            if (PushExtensionMethod(L, type, name)) return 1;
            var ev = type.GetEvent(name, InstanceFlags);
            if (ev != null) { PushEventAccessor(L, ev, obj); return 1; }
            Lua.lua_pushnil(L);
            return 1;
        }

        static bool HasMember(Type type, string name, BindingFlags flags)
        {
            return type.GetMember(name, flags).Length > 0;
        }

        internal int ObjNewIndexFallback(IntPtr L)
        {
            object obj = FastGetCSObj(L, 1);
            if (obj == null) return Lua.luaL_error(L, "attempt to set a field of a null C# object");
            Type type = obj.GetType();
            if (Lua.lua_type(L, 2) == LuaTypes.LUA_TNUMBER)
            {
                int i = Lua.xlua_tointeger(L, 2);
                if (obj is Array arr) { arr.SetValue(GetObject(L, 3, type.GetElementType()), i); return 0; }
                if (obj is IList list)
                {
                    var et = type.IsGenericType ? type.GetGenericArguments()[0] : typeof(object);
                    list[i] = GetObject(L, 3, et);
                    return 0;
                }
            }
            string name = Lua.lua_tostring(L, 2);
            var field = name == null ? null : type.GetField(name, InstanceFlags);
            if (field != null) { field.SetValue(obj, GetObject(L, 3, field.FieldType)); return 0; }
            var prop = name == null ? null : type.GetProperties(InstanceFlags).FirstOrDefault(p => p.Name == name && p.GetIndexParameters().Length == 0);
            if (prop != null && prop.CanWrite) { prop.SetValue(obj, GetObject(L, 3, prop.PropertyType)); return 0; }
            if (obj is IDictionary dict && name != null)
            {
                var gen = type.IsGenericType ? type.GetGenericArguments() : new[] { typeof(object), typeof(object) };
                dict[GetObject(L, 2, gen[0])] = GetObject(L, 3, gen[1]);
                return 0;
            }
            return Lua.luaL_error(L, "no such field " + name + " in " + type);
        }

        internal int ClsIndexFallback(IntPtr L, Type type)
        {
            string name = Lua.lua_tostring(L, 2);
            if (name == null) { Lua.lua_pushnil(L); return 1; }
            var field = type.GetField(name, StaticFlags);
            if (field != null) { Push(L, field.GetValue(null)); return 1; }
            var prop = type.GetProperty(name, StaticFlags);
            if (prop != null && prop.CanRead && prop.GetIndexParameters().Length == 0) { Push(L, prop.GetValue(null)); return 1; }
            if (PushMethod(L, type, name, true))
            {
                // cache the function in the class table
                Lua.lua_pushvalue(L, 2);
                Lua.lua_pushvalue(L, -2);
                Lua.lua_rawset(L, 1);
                return 1;
            }
            var nested = type.GetNestedType(name, BindingFlags.Public);
            if (nested != null) { PushClassTable(L, nested); return 1; }
            var ev = type.GetEvent(name, StaticFlags);
            if (ev != null) { PushEventAccessor(L, ev, null); return 1; }
            Lua.lua_pushnil(L);
            return 1;
        }

        internal int ClsNewIndexFallback(IntPtr L, Type type)
        {
            string name = Lua.lua_tostring(L, 2);
            var field = name == null ? null : type.GetField(name, StaticFlags);
            if (field != null && !field.IsLiteral && !field.IsInitOnly) { field.SetValue(null, GetObject(L, 3, field.FieldType)); return 0; }
            var prop = name == null ? null : type.GetProperty(name, StaticFlags);
            if (prop != null && prop.CanWrite) { prop.SetValue(null, GetObject(L, 3, prop.PropertyType)); return 0; }
            return Lua.luaL_error(L, "no such static field " + name + " in " + type);
        }

        /// <summary>Pushes a Lua function calling the public methods named `name` (cached per type).</summary>
        bool PushMethod(IntPtr L, Type type, string name, bool isStatic)
        {
            string key = type.AssemblyQualifiedName + (isStatic ? "::" : ":") + name;
            int r;
            if (memberFuncRefs.TryGetValue(key, out r))
            {
                Lua.lua_getref(L, r);
                return true;
            }
            var methods = type.GetMethods(isStatic ? StaticFlags : InstanceFlags)
                .Where(m => m.Name == name && !m.IsGenericMethodDefinition).Cast<MethodBase>().ToArray();
            if (methods.Length == 0) return false;
            r = RefCSFunction(L, L2 => Invoke(L2, methods, isStatic ? 1 : 2, isStatic));
            memberFuncRefs[key] = r;
            Lua.lua_getref(L, r);
            return true;
        }

        internal int Construct(IntPtr L, Type type)
        {
            var ctors = type.GetConstructors(InstanceFlags).Cast<MethodBase>().ToArray();
            if (type.IsValueType && Lua.lua_gettop(L) == 1)
            {
                Push(L, Activator.CreateInstance(type));
                return 1;
            }
            if (ctors.Length == 0) return Lua.luaL_error(L, "no public constructor for " + type);
            return Invoke(L, ctors, 2, true);
        }

        void PushEventAccessor(IntPtr L, EventInfo ev, object target)
        {
            PushCSFunction(L, L2 =>
            {
                // obj.Event('+', f) / obj.Event('-', f), and also obj:Event('+', f)
                int argBase = Lua.lua_type(L2, 1) == LuaTypes.LUA_TSTRING ? 1 : 2;
                string op = Lua.lua_tostring(L2, argBase);
                var d = GetObject(L2, argBase + 1, ev.EventHandlerType) as Delegate;
                if (op == "+") ev.AddEventHandler(target, d);
                else if (op == "-") ev.RemoveEventHandler(target, d);
                else return Lua.luaL_error(L2, "invalid event operation " + op);
                return 0;
            });
        }

        int CallOperator(IntPtr L, Type type, string opName)
        {
            int n = opName == "op_UnaryNegation" ? 1 : 2;
            var methods = type.GetMethods(BindingFlags.Public | BindingFlags.Static)
                .Where(m => m.Name == opName && m.GetParameters().Length == n).Cast<MethodBase>().ToArray();
            Lua.lua_settop(L, n);
            return Invoke(L, methods, 1, true);
        }

        int CallDelegate(IntPtr L)
        {
            var d = FastGetCSObj(L, 1) as Delegate;
            if (d == null) return Lua.luaL_error(L, "not a delegate");
            return Invoke(L, new MethodBase[] { d.GetType().GetMethod("Invoke") }, 2, false);
        }

        /// <summary>
        /// Calls the first overload whose parameters accept the Lua arguments from argStart on.
        /// Pushes the result, then out/ref values.
        /// </summary>
        int Invoke(IntPtr L, MethodBase[] overloads, int argStart, bool isStatic)
        {
            int top = Lua.lua_gettop(L);
            int argc = top - argStart + 1;
            // Among the overloads that fit, the one with the lowest Rank total is called, and a
            // second, looser pass that allows default values and params is tried only when none
            // fit strictly; xLua's reflection wrapper instead calls the first overload in its list
            // whose check passes.
            for (int pass = 0; pass < 2; pass++)
            {
                // the overload whose parameters fit the arguments best (lowest score) is called
                MethodBase best = null;
                int bestScore = int.MaxValue;
                foreach (var cand in overloads)
                {
                    int score = Matches(L, cand.GetParameters(), argStart, argc, pass == 1);
                    if (score >= 0 && score < bestScore) { best = cand; bestScore = score; }
                }
                if (best != null)
                {
                    var m = best;
                    var ps = m.GetParameters();
                    object target = null;
                    if (!isStatic)
                    {
                        target = FastGetCSObj(L, 1);
                        if (target == null) return Lua.luaL_error(L, "invalid target for " + m.Name + " (call it with ':')");
                    }
                    var args = new object[ps.Length];
                    int li = argStart;
                    for (int i = 0; i < ps.Length; i++)
                    {
                        var p = ps[i];
                        if (p.IsOut) continue;
                        Type pt = p.ParameterType.IsByRef ? p.ParameterType.GetElementType() : p.ParameterType;
                        if (i == ps.Length - 1 && p.IsDefined(typeof(ParamArrayAttribute), false)
                            && !(li == top && Lua.lua_type(L, li) == LuaTypes.LUA_TTABLE && pass == 0))
                        {
                            var et = pt.GetElementType();
                            int n = Math.Max(0, top - li + 1);
                            var arr = Array.CreateInstance(et, n);
                            for (int k = 0; k < n; k++) arr.SetValue(GetObject(L, li + k, et), k);
                            args[i] = arr;
                            li = top + 1;
                            continue;
                        }
                        if (li > top) { args[i] = p.HasDefaultValue ? p.DefaultValue : Type.Missing; continue; }
                        args[i] = GetObject(L, li++, pt);
                    }
                    object ret;
                    try
                    {
                        ret = m is ConstructorInfo ci ? ci.Invoke(args) : m.Invoke(target, args);
                    }
                    catch (TargetInvocationException e)
                    {
                        return Lua.luaL_error(L, "c# exception:" + (e.InnerException ?? e));
                    }
                    int nret = 0;
                    var mi = m as MethodInfo;
                    if (m is ConstructorInfo || mi.ReturnType != typeof(void)) { Push(L, ret); nret++; }
                    for (int i = 0; i < ps.Length; i++)
                        if (ps[i].ParameterType.IsByRef) { Push(L, args[i]); nret++; }
                    return nret;
                }
            }
            return Lua.luaL_error(L, "invalid arguments to " + overloads[0].DeclaringType + "." + overloads[0].Name);
        }

        /// <summary>-1 when the arguments don't fit the parameters, else a score (0 = exact).</summary>
        int Matches(IntPtr L, ParameterInfo[] ps, int argStart, int argc, bool loose)
        {
            int li = argStart;
            int top = argStart + argc - 1;
            int score = 0;
            for (int i = 0; i < ps.Length; i++)
            {
                var p = ps[i];
                if (p.IsOut) continue;
                Type pt = p.ParameterType.IsByRef ? p.ParameterType.GetElementType() : p.ParameterType;
                bool isParams = i == ps.Length - 1 && p.IsDefined(typeof(ParamArrayAttribute), false);
                if (isParams && loose)
                {
                    var et = pt.GetElementType();
                    for (; li <= top; li++)
                    {
                        if (!Assignable(L, li, et)) return -1;
                        score += Rank(L, li, et);
                    }
                    return score;
                }
                if (li > top)
                {
                    if (loose && p.HasDefaultValue) continue;
                    return -1;
                }
                if (!Assignable(L, li, pt)) return -1;
                score += Rank(L, li, pt);
                li++;
            }
            return li > top ? score : -1;
        }

        int Rank(IntPtr L, int idx, Type t)
        {
            if (t == typeof(object)) return 9;
            switch (Lua.lua_type(L, idx))
            {
                case LuaTypes.LUA_TNUMBER:
                    if (Lua.lua_isinteger(L, idx) != 0)
                        return t == typeof(int) ? 0 : t == typeof(long) ? 1 : t == typeof(double) ? 2 : t == typeof(float) ? 3
                            : t.IsEnum ? 6 : t == typeof(char) ? 8 : 4;
                    return t == typeof(double) ? 0 : t == typeof(float) ? 1 : t == typeof(decimal) ? 2 : t.IsEnum ? 7 : t == typeof(char) ? 8 : 6;
                case LuaTypes.LUA_TSTRING:
                    return t == typeof(string) ? 0 : t == typeof(byte[]) ? 2 : 3;
                case LuaTypes.LUA_TUSERDATA:
                    {
                        object o = FastGetCSObj(L, idx);
                        if (o == null) return 5;
                        if (o.GetType() == t) return 0;
                        int depth = 1;
                        for (var b = o.GetType().BaseType; b != null && b != t; b = b.BaseType) depth++;
                        return Math.Min(depth, 8);
                    }
            }
            return 1;
        }

        // ---- pushing C# values ------------------------------------------------------------

        public void Push(IntPtr L, LuaBase o)
        {
            if (o == null) Lua.lua_pushnil(L);
            else o.push(L);
        }

        public void PushAny(IntPtr L, object o)
        {
            Push(L, o);
        }

        public void Push(IntPtr L, object o)
        {
            if (o == null) { Lua.lua_pushnil(L); return; }
            switch (o)
            {
                case LuaBase lb: lb.push(L); return;
                case string s: Lua.lua_pushstring(L, s); return;
                case bool b: Lua.lua_pushboolean(L, b); return;
                case int i: Lua.xlua_pushint64(L, i); return;
                case long l: Lua.xlua_pushint64(L, l); return;
                case double d: Lua.lua_pushnumber(L, d); return;
                case float f: Lua.lua_pushnumber(L, f); return;
                case byte[] bytes: Lua.lua_pushstring(L, bytes); return;
                case IntPtr p: Lua.lua_pushlightuserdata(L, p); return;
                case uint ui: Lua.xlua_pushint64(L, ui); return;
                case short sh: Lua.xlua_pushint64(L, sh); return;
                case ushort us: Lua.xlua_pushint64(L, us); return;
                case byte by: Lua.xlua_pushint64(L, by); return;
                case sbyte sb: Lua.xlua_pushint64(L, sb); return;
                case char c: Lua.xlua_pushint64(L, c); return;
                case ulong ul: Lua.xlua_pushint64(L, (long)ul); return;
                // A decimal is pushed as a Lua float, so any precision beyond a double is lost,
                // whereas xLua keeps decimal values as struct userdata.
                case decimal dc: Lua.lua_pushnumber(L, (double)dc); return;
            }
            Type type = o.GetType();
            Action<IntPtr, object> custom;
            if (customPush.TryGetValue(type, out custom)) { custom(L, o); return; }
            if (type.IsEnum && Enum.GetUnderlyingType(type) != typeof(long) && Enum.GetUnderlyingType(type) != typeof(ulong))
            {
                PushEnum(L, type, Convert.ToInt32(o));
                return;
            }
            if (o is Delegate del && del.Target is DelegateBridge bridge)
            {
                bridge.func.push(L);
                return;
            }
            PushObject(L, o, type);
        }

        void PushObject(IntPtr L, object o, Type type)
        {
            int index;
            bool isRef = !type.IsValueType;
            if (isRef && reverseMap.TryGetValue(o, out index))
            {
                if (Lua.xlua_tryget_cachedud(L, index, cacheRef) == 1) return;
            }
            bool first;
            int typeId = getTypeId(L, type, out first);
            if (freeSlots.Count > 0) { index = freeSlots.Pop(); objects[index] = o; }
            else { index = objects.Count; objects.Add(o); }
            if (isRef) reverseMap[o] = index;
            Lua.xlua_pushcsobj(L, index, typeId, isRef ? 1 : 0, cacheRef);
        }

        /// <summary>Enums are 4-byte struct userdata, one per value, cached in the class table (as xLua).</summary>
        void PushEnum(IntPtr L, Type type, int value)
        {
            bool first;
            int typeId = getTypeId(L, type, out first);
            int clsRef = clsRefMap[type];
            if (Lua.xlua_tryget_cachedud(L, value, clsRef) == 1) return;
            IntPtr buff = Lua.xlua_pushstruct(L, 4, typeId);
            CopyByValue.Pack(buff, 0, value);
            Lua.lua_getref(L, clsRef);
            Lua.lua_pushvalue(L, -2);
            Lua.xlua_rawseti(L, -2, value);
            Lua.lua_pop(L, 1);
        }

        /// <summary>Replaces the value held by a boxed struct userdata (the generated Update* methods).</summary>
        internal void UpdateBoxed(IntPtr L, int index, object val)
        {
            int udata = Lua.xlua_tocsobj_safe(L, index);
            if (udata < 0 || udata >= objects.Count) throw new Exception("try to update a non-object lua value");
            objects[udata] = val;
        }

        // ---- reading Lua values -----------------------------------------------------------

        /// <summary>The C# object of an object userdata (no type check); an enum for a struct userdata.</summary>
        public object FastGetCSObj(IntPtr L, int index)
        {
            int udata = Lua.xlua_tocsobj_safe(L, index);
            if (udata >= 0 && udata < objects.Count) return objects[udata];
            if (Lua.lua_type(L, index) == LuaTypes.LUA_TUSERDATA)
            {
                int typeId = Lua.xlua_gettypeid(L, index);
                Type type;
                if (typeId != -1 && typeMap.TryGetValue(typeId, out type) && type.IsEnum)
                {
                    int v;
                    CopyByValue.UnPack(Lua.lua_touserdata(L, index), 0, out v);
                    return Enum.ToObject(type, v);
                }
            }
            return null;
        }

        public void Get<T>(IntPtr L, int index, out T v)
        {
            object o = GetObject(L, index, typeof(T));
            v = o == null ? default(T) : (T)o;
        }

        public T GetDelegate<T>(IntPtr L, int index) where T : class
        {
            return GetObject(L, index, typeof(T)) as T;
        }

        public bool Assignable<T>(IntPtr L, int index)
        {
            return Assignable(L, index, typeof(T));
        }

        public bool Assignable(IntPtr L, int index, Type type)
        {
            if (type == typeof(object)) return true;
            var lt = Lua.lua_type(L, index);
            var under = Nullable.GetUnderlyingType(type);
            if (under != null) { if (lt == LuaTypes.LUA_TNIL || lt == LuaTypes.LUA_TNONE) return true; type = under; }
            switch (lt)
            {
                case LuaTypes.LUA_TNIL:
                case LuaTypes.LUA_TNONE:
                    return !type.IsValueType;
                case LuaTypes.LUA_TUSERDATA:
                    {
                        object o = FastGetCSObj(L, index);
                        return o != null && type.IsInstanceOfType(o);
                    }
                case LuaTypes.LUA_TNUMBER:
                    return IsNumeric(type) || type.IsEnum;
                case LuaTypes.LUA_TSTRING:
                    return type == typeof(string) || type == typeof(byte[]) || type.IsEnum;
                case LuaTypes.LUA_TBOOLEAN:
                    return type == typeof(bool);
                case LuaTypes.LUA_TFUNCTION:
                    return type == typeof(LuaFunction) || typeof(Delegate).IsAssignableFrom(type);
                case LuaTypes.LUA_TLIGHTUSERDATA:
                    return type == typeof(IntPtr);
                case LuaTypes.LUA_TTABLE:
                    if (type == typeof(LuaTable)) return true;
                    if (customGet.ContainsKey(type)) return true;
                    return !type.IsPrimitive && type != typeof(string) && !type.IsEnum && !type.IsAbstract
                        && !typeof(Delegate).IsAssignableFrom(type) && !typeof(LuaBase).IsAssignableFrom(type)
                        && (type.IsValueType || type.IsArray || type.GetConstructor(Type.EmptyTypes) != null);
            }
            return false;
        }

        static bool IsNumeric(Type t)
        {
            return t == typeof(int) || t == typeof(float) || t == typeof(double) || t == typeof(long)
                || t == typeof(uint) || t == typeof(short) || t == typeof(ushort) || t == typeof(byte)
                || t == typeof(sbyte) || t == typeof(ulong) || t == typeof(char) || t == typeof(decimal);
        }

        /// <summary>The Lua value at index as a value of `type`: see GetObjectNoCustom; registered casters first.</summary>
        public object GetObject(IntPtr L, int index, Type type)
        {
            Func<IntPtr, int, object> custom;
            if (type != null && Lua.lua_type(L, index) != LuaTypes.LUA_TUSERDATA && customGet.TryGetValue(type, out custom))
                return custom(L, Lua.lua_absindex(L, index));
            return GetObjectNoCustom(L, index, type);
        }

        internal object GetObjectNoCustom(IntPtr L, int index, Type type)
        {
            index = Lua.lua_absindex(L, index);
            var lt = Lua.lua_type(L, index);
            if (type == null || type == typeof(object)) return GetAny(L, index, lt);
            if (lt == LuaTypes.LUA_TNIL || lt == LuaTypes.LUA_TNONE)
                return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (lt == LuaTypes.LUA_TUSERDATA)
            {
                object o = FastGetCSObj(L, index);
                if (o != null && type.IsInstanceOfType(o)) return o;
                if (o != null && type.IsEnum && o.GetType().IsEnum) return Enum.ToObject(type, Convert.ToInt64(o));
                throw new InvalidCastException("can not cast " + (o == null ? "userdata" : o.GetType().ToString()) + " to " + type);
            }
            if (type == typeof(string))
            {
                if (lt == LuaTypes.LUA_TSTRING || lt == LuaTypes.LUA_TNUMBER) return Lua.lua_tostring(L, index);
            }
            else if (type == typeof(bool)) return Lua.lua_toboolean(L, index);
            else if (type.IsEnum)
            {
                if (lt == LuaTypes.LUA_TNUMBER) return Enum.ToObject(type, Lua.lua_toint64(L, index));
                if (lt == LuaTypes.LUA_TSTRING) return Enum.Parse(type, Lua.lua_tostring(L, index));
            }
            else if (IsNumeric(type))
            {
                if (lt == LuaTypes.LUA_TNUMBER || lt == LuaTypes.LUA_TSTRING)
                {
                    if (Lua.lua_isinteger(L, index) != 0) return Convert.ChangeType(Lua.lua_toint64(L, index), type);
                    double d = Lua.lua_tonumber(L, index);
                    if (type == typeof(double)) return d;
                    if (type == typeof(float)) return (float)d;
                    if (type == typeof(decimal)) return (decimal)d;
                    return Convert.ChangeType((long)d, type);
                }
            }
            else if (type == typeof(byte[]))
            {
                if (lt == LuaTypes.LUA_TSTRING) return Lua.lua_tobytes(L, index);
            }
            else if (type == typeof(IntPtr))
            {
                return Lua.lua_touserdata(L, index);
            }
            else if (type == typeof(LuaTable) && lt == LuaTypes.LUA_TTABLE)
            {
                Lua.lua_pushvalue(L, index);
                return new LuaTable(Lua.luaL_ref(L, LuaIndexes.LUA_REGISTRYINDEX), luaEnv);
            }
            else if (type == typeof(LuaFunction) && lt == LuaTypes.LUA_TFUNCTION)
            {
                Lua.lua_pushvalue(L, index);
                return new LuaFunction(Lua.luaL_ref(L, LuaIndexes.LUA_REGISTRYINDEX), luaEnv);
            }
            else if (typeof(Delegate).IsAssignableFrom(type) && lt == LuaTypes.LUA_TFUNCTION)
            {
                return CreateDelegate(L, index, type);
            }
            else if (type == typeof(Type) && lt == LuaTypes.LUA_TTABLE)
            {
                Type t = ClassTableType(L, index);
                if (t != null) return t;
            }
            else if (lt == LuaTypes.LUA_TTABLE)
            {
                return TableTo(L, index, type);
            }
            throw new InvalidCastException("can not cast " + lt + " to " + type);
        }

        object GetAny(IntPtr L, int index, LuaTypes lt)
        {
            switch (lt)
            {
                case LuaTypes.LUA_TBOOLEAN: return Lua.lua_toboolean(L, index);
                case LuaTypes.LUA_TNUMBER:
                    if (Lua.lua_isinteger(L, index) != 0)
                    {
                        long l = Lua.lua_toint64(L, index);
                        if (l >= int.MinValue && l <= int.MaxValue) return (int)l;
                        return l;
                    }
                    return Lua.lua_tonumber(L, index);
                case LuaTypes.LUA_TSTRING: return Lua.lua_tostring(L, index);
                case LuaTypes.LUA_TTABLE: return GetObjectNoCustom(L, index, typeof(LuaTable));
                case LuaTypes.LUA_TFUNCTION: return GetObjectNoCustom(L, index, typeof(LuaFunction));
                case LuaTypes.LUA_TUSERDATA: return FastGetCSObj(L, index);
                case LuaTypes.LUA_TLIGHTUSERDATA: return Lua.lua_touserdata(L, index);
            }
            return null;
        }

        /// <summary>A Lua table as an array, List, Dictionary, or a class/struct filled field by field.</summary>
        object TableTo(IntPtr L, int index, Type type)
        {
            if (type.IsArray)
            {
                var et = type.GetElementType();
                int n = (int)Lua.lua_rawlen(L, index);
                var arr = Array.CreateInstance(et, n);
                for (int i = 0; i < n; i++)
                {
                    Lua.xlua_rawgeti(L, index, i + 1);
                    arr.SetValue(GetObject(L, -1, et), i);
                    Lua.lua_pop(L, 1);
                }
                return arr;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var et = type.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(type);
                int n = (int)Lua.lua_rawlen(L, index);
                for (int i = 0; i < n; i++)
                {
                    Lua.xlua_rawgeti(L, index, i + 1);
                    list.Add(GetObject(L, -1, et));
                    Lua.lua_pop(L, 1);
                }
                return list;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                var ga = type.GetGenericArguments();
                var dict = (IDictionary)Activator.CreateInstance(type);
                Lua.lua_pushnil(L);
                while (Lua.lua_next(L, index) != 0)
                {
                    // keys are read without lua_tolstring on the key slot itself (it would break lua_next)
                    Lua.lua_pushvalue(L, -2);
                    object k = GetObject(L, -1, ga[0]);
                    Lua.lua_pop(L, 1);
                    dict[k] = GetObject(L, -1, ga[1]);
                    Lua.lua_pop(L, 1);
                }
                return dict;
            }
            if (!Assignable(L, index, type)) throw new InvalidCastException("can not cast table to " + type);
            object obj = Activator.CreateInstance(type);
            foreach (var f in type.GetFields(InstanceFlags))
            {
                if (!Utils.LoadField(L, index, f.Name)) { Lua.lua_pop(L, 1); continue; }
                f.SetValue(obj, GetObject(L, -1, f.FieldType));
                Lua.lua_pop(L, 1);
            }
            foreach (var p in type.GetProperties(InstanceFlags))
            {
                if (!p.CanWrite || p.GetIndexParameters().Length > 0) continue;
                if (!Utils.LoadField(L, index, p.Name)) { Lua.lua_pop(L, 1); continue; }
                p.SetValue(obj, GetObject(L, -1, p.PropertyType));
                Lua.lua_pop(L, 1);
            }
            return obj;
        }

        // ---- Lua functions as delegates ---------------------------------------------------

        Delegate CreateDelegate(IntPtr L, int index, Type delegateType)
        {
            var key = (Lua.lua_topointer(L, index), delegateType);
            WeakReference<Delegate> wr;
            Delegate d;
            if (delegateCache.TryGetValue(key, out wr) && wr.TryGetTarget(out d)) return d;
            Lua.lua_pushvalue(L, index);
            var func = new LuaFunction(Lua.luaL_ref(L, LuaIndexes.LUA_REGISTRYINDEX), luaEnv);
            d = new DelegateBridge(func).CreateDelegate(delegateType);
            delegateCache[key] = new WeakReference<Delegate>(d);
            return d;
        }

        // ---- registration of generated pushers and casters --------------------------------

        public void RegisterPushAndGetAndUpdate<T>(Action<IntPtr, T> push, GetFunc<T> get, Action<IntPtr, int, T> update)
        {
            customPush[typeof(T)] = (L, o) => push(L, (T)o);
            RegisterCaster(get);
        }

        public void RegisterCaster<T>(GetFunc<T> get)
        {
            customGet[typeof(T)] = (L, idx) => { T v; get(L, idx, out v); return v; };
        }

        internal object[] PopValues(IntPtr L, int oldTop, Type[] types = null)
        {
            int newTop = Lua.lua_gettop(L);
            if (newTop == oldTop) return null;
            var ret = new object[newTop - oldTop];
            for (int i = oldTop + 1; i <= newTop; i++)
            {
                int k = i - oldTop - 1;
                Type t = types != null && k < types.Length ? types[k] : typeof(object);
                ret[k] = GetObject(L, i, t);
            }
            Lua.lua_settop(L, oldTop);
            return ret;
        }
    }

    /// <summary>Stand-in for xLua's ObjectCasters: GetCaster gives the plain conversion to a type.</summary>
    public class ObjectCasters
    {
        readonly ObjectTranslator translator;
        public ObjectCasters(ObjectTranslator translator) { this.translator = translator; }

        public ObjectCast GetCaster(Type type)
        {
            // The returned caster ignores its target argument and skips any caster added through
            // RegisterCaster, whereas xLua's GetCaster gives the registered caster for a type when
            // there is one.
            return (L, idx, target) => translator.GetObjectNoCustom(L, idx, type);
        }
    }

    /// <summary>Stand-in for xLua's DelegateBridge: a Lua function behind a C# delegate of any type.</summary>
    public class DelegateBridge
    {
        internal readonly LuaFunction func;
        public DelegateBridge(LuaFunction func) { this.func = func; }

        public object Invoke(object[] args, Type returnType)
        {
            var ret = func.Call(args, returnType == typeof(void) ? null : new[] { returnType });
            if (returnType == typeof(void)) return null;
            if (ret == null || ret.Length == 0 || ret[0] == null)
                return returnType.IsValueType ? Activator.CreateInstance(returnType) : null;
            return ret[0];
        }

        internal Delegate CreateDelegate(Type delegateType)
        {
            var invoke = delegateType.GetMethod("Invoke");
            var ps = invoke.GetParameters().Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
            var args = Expression.NewArrayInit(typeof(object), ps.Select(p => (Expression)Expression.Convert(p, typeof(object))));
            Expression call = Expression.Call(Expression.Constant(this), typeof(DelegateBridge).GetMethod("Invoke"),
                args, Expression.Constant(invoke.ReturnType, typeof(Type)));
            Expression body = invoke.ReturnType == typeof(void)
                ? (Expression)Expression.Block(typeof(void), call)
                : Expression.Convert(call, invoke.ReturnType);
            return Expression.Lambda(delegateType, body, ps).Compile();
        }
    }
}
