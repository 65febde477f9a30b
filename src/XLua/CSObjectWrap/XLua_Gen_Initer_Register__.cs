using System;

namespace XLua.CSObjectWrap
{
    /// <summary>
    /// The generated registration of the wraps: each wrap's __Register runs the first time Lua
    /// reaches its type (CS.T, or an object of type T pushed to Lua). Types without a line here are
    /// reached by reflection. One line per wrap whose type is in the build.
    /// </summary>
    public class XLua_Gen_Initer_Register__
    {
        static XLua_Gen_Initer_Register__()
        {
            XLua.LuaEnv.AddIniter(Init);
            // The extension methods of the wrapped classes, reached on the extended objects.
            XLua.InternalGlobals.extensionMethodMap = XLua.InternalGlobals.ExtensionMethodsOf(typeof(DOTweenExtension));
        }

        static void Init(LuaEnv luaenv, ObjectTranslator translator)
        {
            translator.DelayWrapLoader(typeof(RecyclePool), RecyclePoolWrap.__Register);
            translator.DelayWrapLoader(typeof(ThreeCountries.MapTileManager), ThreeCountriesMapTileManagerWrap.__Register);
            translator.DelayWrapLoader(typeof(GameScene.CacheData), GameSceneCacheDataWrap.__Register);
            translator.DelayWrapLoader(typeof(FlowGameUnit), FlowGameUnitWrap.__Register);
            translator.DelayWrapLoader(typeof(FlowTileComponent), FlowTileComponentWrap.__Register);
            translator.DelayWrapLoader(typeof(FlowObjectHud), FlowObjectHudWrap.__Register);
            translator.DelayWrapLoader(typeof(RedPointBehaviour), RedPointBehaviourWrap.__Register);
            translator.DelayWrapLoader(typeof(UniGifImage), UniGifImageWrap.__Register);
            translator.DelayWrapLoader(typeof(UniGifImageAspectController), UniGifImageAspectControllerWrap.__Register);
            translator.DelayWrapLoader(typeof(DOTweenExtension), DOTweenExtensionWrap.__Register);
            translator.DelayWrapLoader(typeof(DebugLogger), DebugLoggerWrap.__Register);
            translator.DelayWrapLoader(typeof(DragGroup), DragGroupWrap.__Register);
            translator.DelayWrapLoader(typeof(DragGroup.DragGroupBeganEvent), DragGroupDragGroupBeganEventWrap.__Register);
            translator.DelayWrapLoader(typeof(DragGroup.DragGroupEndEvent), DragGroupDragGroupEndEventWrap.__Register);
            translator.DelayWrapLoader(typeof(DRAVIREX.MapLayerManager), DRAVIREXMapLayerManagerWrap.__Register);
            translator.DelayWrapLoader(typeof(DRAVIREX.MapPositionHelper), DRAVIREXMapPositionHelperWrap.__Register);
            translator.DelayWrapLoader(typeof(ED.RC4), EDRC4Wrap.__Register);
            translator.DelayWrapLoader(typeof(TimeSchedulerType), TimeSchedulerTypeWrap.__Register);
            translator.DelayWrapLoader(typeof(Network.NetWorkState), NetworkNetWorkStateWrap.__Register);
            translator.DelayWrapLoader(typeof(TimeCounter.TimerType), TimeCounterTimerTypeWrap.__Register);
            translator.DelayWrapLoader(typeof(TMPro.HorizontalAlignmentOptions), TMProHorizontalAlignmentOptionsWrap.__Register);
            translator.DelayWrapLoader(typeof(TMPro.FontWeight), TMProFontWeightWrap.__Register);
        }
    }
}
