// Stand-in for xLua's attributes (xLua's runtime is not in the repository; README, "Stand-ins").
// They only mark code for xLua's generator; no AttributeUsage is set, as in xLua.
using System;

namespace XLua
{
    public class LuaCallCSharpAttribute : Attribute
    {
        public LuaCallCSharpAttribute(GenFlag flag = GenFlag.No) { }
    }

    public class CSharpCallLuaAttribute : Attribute
    {
    }

    public class BlackListAttribute : Attribute
    {
    }

    public class GCOptimizeAttribute : Attribute
    {
        public GCOptimizeAttribute(OptimizeFlag flag = OptimizeFlag.Default) { }
    }

    public class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type) { }
    }
}
