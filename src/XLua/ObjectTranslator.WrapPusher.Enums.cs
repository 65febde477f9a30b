using RealStatePtr = System.IntPtr;

namespace XLua
{
    /// <summary>
    /// The part of the generated WrapPusher that XLuaGenToCSharp.cs calls: its enums go to Lua as one
    /// cached userdata per value, so that values compare equal in Lua.
    /// </summary>
    public partial class ObjectTranslator
    {
        public void PushTimeSchedulerType(RealStatePtr L, TimeSchedulerType val) { PushAny(L, val); }
        public void PushNetworkNetWorkState(RealStatePtr L, Network.NetWorkState val) { PushAny(L, val); }
        public void PushTimeCounterTimerType(RealStatePtr L, TimeCounter.TimerType val) { PushAny(L, val); }
        public void PushTMProHorizontalAlignmentOptions(RealStatePtr L, TMPro.HorizontalAlignmentOptions val) { PushAny(L, val); }
        public void PushTMProFontWeight(RealStatePtr L, TMPro.FontWeight val) { PushAny(L, val); }
    }
}
