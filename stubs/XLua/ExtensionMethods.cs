// Stand-in for xLua's extension-method table (InternalGlobals.extensionMethodMap, which xLua's generated
// registration fills and its reflection wrap reads; README, "Stand-ins"): for an object reached by reflection,
// obj:Method(...) also finds the extension methods of the classes the generated registration names, the object
// being their first argument.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using XLua.LuaDLL;

namespace XLua
{
    public static partial class InternalGlobals
    {
        /// <summary>Extended type -> the extension methods on it.</summary>
        public static Dictionary<Type, IEnumerable<MethodInfo>> extensionMethodMap;

        /// <summary>The map of the extension methods that these static classes declare.</summary>
        public static Dictionary<Type, IEnumerable<MethodInfo>> ExtensionMethodsOf(params Type[] classes) =>
            classes.SelectMany(c => c.GetMethods(BindingFlags.Public | BindingFlags.Static))
                .Where(m => m.IsDefined(typeof(ExtensionAttribute), false) && !m.IsGenericMethodDefinition)
                .GroupBy(m => m.GetParameters()[0].ParameterType)
                .ToDictionary(g => g.Key, g => (IEnumerable<MethodInfo>)g.ToList());
    }

    public partial class ObjectTranslator
    {
        /// <summary>Pushes a function calling the extension methods named `name` that take a `type` (cached per type).</summary>
        bool PushExtensionMethod(IntPtr L, Type type, string name)
        {
            var map = InternalGlobals.extensionMethodMap;
            if (map == null) return false;
            string key = type.AssemblyQualifiedName + ":ext:" + name;
            if (memberFuncRefs.TryGetValue(key, out int r))
            {
                Lua.lua_getref(L, r);
                return true;
            }
            var methods = map.Where(kv => kv.Key.IsAssignableFrom(type)).SelectMany(kv => kv.Value)
                .Where(m => m.Name == name).Cast<MethodBase>().ToArray();
            if (methods.Length == 0) return false;
            r = RefCSFunction(L, L2 => Invoke(L2, methods, 1, true));
            memberFuncRefs[key] = r;
            Lua.lua_getref(L, r);
            return true;
        }
    }
}
