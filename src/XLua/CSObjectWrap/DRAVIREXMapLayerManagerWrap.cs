/*
 * Exposes the C# type DRAVIREX.MapLayerManager to Lua through xLua, so Lua scripts can create
 * managers, call their methods and read or assign their fields. __Register fills the instance
 * method, getter and setter tables and the class-level getter and setter tables, each entry
 * pointing at one static callback in this class. Each instance callback finds the ObjectTranslator
 * for the Lua state, takes the manager from stack slot 1, converts the remaining Lua arguments to
 * C# values, forwards the call or field access and pushes any result. Each callback catches C#
 * exceptions and turns them into a Lua error whose message starts with "c# exception:". Lua sees
 * none of these entries until __Register has run for that Lua state.
 */
using System;
using System.Collections.Generic;
using LuaAPI = XLua.LuaDLL.Lua;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;

namespace XLua.CSObjectWrap
{
    /// <summary>
    /// Holds only static members; Lua reaches them through the function tables built in __Register,
    /// never through an instance of this wrapper.
    /// </summary>
    public class DRAVIREXMapLayerManagerWrap
    {
        /// <summary>
        /// Relative stack positions of the method, getter and setter tables while a registration is
        /// open. They count down from the stack top, so they are valid only between a
        /// Begin...Register call and its matching End...Register call, and only while nothing else
        /// is pushed in between.
        /// </summary>
        private const int MethodIndex = -3;
        private const int GetterIndex = -2;
        private const int SetterIndex = -1;

        /// <summary>
        /// Builds the Lua-side view of MapLayerManager for state L: first the instance tables, then
        /// the class tables with the constructor and the two static delegate fields. The Begin and
        /// End calls must stay paired and in this order, because every RegisterFunc writes into
        /// whatever table sits at the fixed offset from the stack top.
        /// </summary>
        public static void __Register(IntPtr L)
        {
            // One translator is looked up per Lua state; it owns the mapping between C# objects
            // and their Lua userdata, so the callbacks below look it up again on every call rather
            // than caching it.
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            Type type = typeof(DRAVIREX.MapLayerManager);

            // The counts 0, 16, 28 and 22 are the metamethod, method, getter and setter totals;
            // 16, 28 and 22 equal the numbers of RegisterFunc calls that follow in each group.
            // Adding or removing a registration should update the matching count so the two stay
            // in step.
            Utils.BeginObjectRegister(type, L, translator, 0, 16, 28, 22, -1);

            // The string is the exact name Lua uses, as in manager:AddLayer(name, type); renaming
            // it here changes the Lua API without touching the C# method.
            Utils.RegisterFunc(L, MethodIndex, "AddLayer", _m_AddLayer);
            Utils.RegisterFunc(L, MethodIndex, "GetDynamicProjs", _m_GetDynamicProjs);
            Utils.RegisterFunc(L, MethodIndex, "GetLayer", _m_GetLayer);
            Utils.RegisterFunc(L, MethodIndex, "GetLayerNum", _m_GetLayerNum);
            Utils.RegisterFunc(L, MethodIndex, "RemoveLayer", _m_RemoveLayer);
            Utils.RegisterFunc(L, MethodIndex, "FixIndex", _m_FixIndex);
            Utils.RegisterFunc(L, MethodIndex, "SetDynamicObject", _m_SetDynamicObject);
            Utils.RegisterFunc(L, MethodIndex, "NewPath", _m_NewPath);
            Utils.RegisterFunc(L, MethodIndex, "RemovePath", _m_RemovePath);
            Utils.RegisterFunc(L, MethodIndex, "UpdateCamera", _m_UpdateCamera);
            Utils.RegisterFunc(L, MethodIndex, "OnCameraChanged", _m_OnCameraChanged);
            Utils.RegisterFunc(L, MethodIndex, "InitGridInfo", _m_InitGridInfo);
            Utils.RegisterFunc(L, MethodIndex, "Render", _m_Render);
            Utils.RegisterFunc(L, MethodIndex, "ResetTiles", _m_ResetTiles);
            Utils.RegisterFunc(L, MethodIndex, "DrawExportMap", _m_DrawExportMap);
            Utils.RegisterFunc(L, MethodIndex, "DrawExportMapMaskLayer", _m_DrawExportMapMaskLayer);

            // Getters answer field reads such as manager.ScreenAreaSize. The first six names here
            // have no entry in the setter group, so Lua can read them but this wrapper offers no
            // way to assign them.
            Utils.RegisterFunc(L, GetterIndex, "ScreenAreaSize", _g_get_ScreenAreaSize);
            Utils.RegisterFunc(L, GetterIndex, "ScreenTileSize", _g_get_ScreenTileSize);
            Utils.RegisterFunc(L, GetterIndex, "VisibleTiles", _g_get_VisibleTiles);
            Utils.RegisterFunc(L, GetterIndex, "DisappearTiles", _g_get_DisappearTiles);
            Utils.RegisterFunc(L, GetterIndex, "ScreenArea", _g_get_ScreenArea);
            Utils.RegisterFunc(L, GetterIndex, "PathList", _g_get_PathList);
            Utils.RegisterFunc(L, GetterIndex, "MainCamera", _g_get_MainCamera);
            Utils.RegisterFunc(L, GetterIndex, "Visible", _g_get_Visible);
            Utils.RegisterFunc(L, GetterIndex, "ResourceDynamicProjs", _g_get_ResourceDynamicProjs);
            Utils.RegisterFunc(L, GetterIndex, "ColorDynamicProjs", _g_get_ColorDynamicProjs);
            Utils.RegisterFunc(L, GetterIndex, "GroundDynamicProjs", _g_get_GroundDynamicProjs);
            // The name keeps its lower-case first letter, and Lua code must use the same casing
            // because table lookups are case-sensitive.
            Utils.RegisterFunc(L, GetterIndex, "huafenDynamicProjs", _g_get_huafenDynamicProjs);
            Utils.RegisterFunc(L, GetterIndex, "JunDynamicProjs", _g_get_JunDynamicProjs);
            Utils.RegisterFunc(L, GetterIndex, "LandBaseDynamicProjs", _g_get_LandBaseDynamicProjs);
            Utils.RegisterFunc(L, GetterIndex, "RiverBaseDynamicProjs", _g_get_RiverBaseDynamicProjs);
            Utils.RegisterFunc(L, GetterIndex, "ShadowDynamicProjs", _g_get_ShadowDynamicProjs);
            Utils.RegisterFunc(L, GetterIndex, "TerrainDynamicProjs", _g_get_TerrainDynamicProjs);
            Utils.RegisterFunc(L, GetterIndex, "WireDynamicProjs", _g_get_WireDynamicProjs);
            Utils.RegisterFunc(L, GetterIndex, "ZhouDynamicProjs", _g_get_ZhouDynamicProjs);
            Utils.RegisterFunc(L, GetterIndex, "MapData", _g_get_MapData);
            Utils.RegisterFunc(L, GetterIndex, "mapDataStream", _g_get_mapDataStream);
            Utils.RegisterFunc(L, GetterIndex, "mapDataReader", _g_get_mapDataReader);
            Utils.RegisterFunc(L, GetterIndex, "cankeMat", _g_get_cankeMat);
            Utils.RegisterFunc(L, GetterIndex, "pathLineRenderer", _g_get_pathLineRenderer);
            Utils.RegisterFunc(L, GetterIndex, "exportMaterial", _g_get_exportMaterial);
            Utils.RegisterFunc(L, GetterIndex, "BeforeLayerRenderCallback", _g_get_BeforeLayerRenderCallback);
            Utils.RegisterFunc(L, GetterIndex, "AfterLayerRenderCallback", _g_get_AfterLayerRenderCallback);
            Utils.RegisterFunc(L, GetterIndex, "ViewPortChanged", _g_get_ViewPortChanged);

            // Setters answer assignments such as manager.Visible = true; each name here also
            // appears in the getter group, giving 22 read-write members.
            Utils.RegisterFunc(L, SetterIndex, "MainCamera", _s_set_MainCamera);
            Utils.RegisterFunc(L, SetterIndex, "Visible", _s_set_Visible);
            Utils.RegisterFunc(L, SetterIndex, "ResourceDynamicProjs", _s_set_ResourceDynamicProjs);
            Utils.RegisterFunc(L, SetterIndex, "ColorDynamicProjs", _s_set_ColorDynamicProjs);
            Utils.RegisterFunc(L, SetterIndex, "GroundDynamicProjs", _s_set_GroundDynamicProjs);
            Utils.RegisterFunc(L, SetterIndex, "huafenDynamicProjs", _s_set_huafenDynamicProjs);
            Utils.RegisterFunc(L, SetterIndex, "JunDynamicProjs", _s_set_JunDynamicProjs);
            Utils.RegisterFunc(L, SetterIndex, "LandBaseDynamicProjs", _s_set_LandBaseDynamicProjs);
            Utils.RegisterFunc(L, SetterIndex, "RiverBaseDynamicProjs", _s_set_RiverBaseDynamicProjs);
            Utils.RegisterFunc(L, SetterIndex, "ShadowDynamicProjs", _s_set_ShadowDynamicProjs);
            Utils.RegisterFunc(L, SetterIndex, "TerrainDynamicProjs", _s_set_TerrainDynamicProjs);
            Utils.RegisterFunc(L, SetterIndex, "WireDynamicProjs", _s_set_WireDynamicProjs);
            Utils.RegisterFunc(L, SetterIndex, "ZhouDynamicProjs", _s_set_ZhouDynamicProjs);
            Utils.RegisterFunc(L, SetterIndex, "MapData", _s_set_MapData);
            Utils.RegisterFunc(L, SetterIndex, "mapDataStream", _s_set_mapDataStream);
            Utils.RegisterFunc(L, SetterIndex, "mapDataReader", _s_set_mapDataReader);
            Utils.RegisterFunc(L, SetterIndex, "cankeMat", _s_set_cankeMat);
            Utils.RegisterFunc(L, SetterIndex, "pathLineRenderer", _s_set_pathLineRenderer);
            Utils.RegisterFunc(L, SetterIndex, "exportMaterial", _s_set_exportMaterial);
            Utils.RegisterFunc(L, SetterIndex, "BeforeLayerRenderCallback", _s_set_BeforeLayerRenderCallback);
            Utils.RegisterFunc(L, SetterIndex, "AfterLayerRenderCallback", _s_set_AfterLayerRenderCallback);
            Utils.RegisterFunc(L, SetterIndex, "ViewPortChanged", _s_set_ViewPortChanged);

            // Closes the instance registration. After this call the three offsets no longer point
            // at the instance tables, so any instance RegisterFunc must come before it.
            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

            // Opens the class-level registration with __CreateInstance as the constructor Lua
            // calls; the last two counts match the two static getters and two static setters
            // registered next.
            Utils.BeginClassRegister(type, L, __CreateInstance, 1, 2, 2);

            // These static entries are reached through the class table, for example
            // DRAVIREX.MapLayerManager.SetGridInfo, not through an instance, and they read or
            // replace one value shared by all managers.
            Utils.RegisterFunc(L, GetterIndex, "SetGridInfo", _g_get_SetGridInfo);
            Utils.RegisterFunc(L, GetterIndex, "UpdateNewTiles", _g_get_UpdateNewTiles);

            Utils.RegisterFunc(L, SetterIndex, "SetGridInfo", _s_set_SetGridInfo);
            Utils.RegisterFunc(L, SetterIndex, "UpdateNewTiles", _s_set_UpdateNewTiles);

            // Closes the class registration; it must follow every class-level RegisterFunc for the
            // same reason as the instance End call.
            Utils.EndClassRegister(type, L, translator);
        }

        /// <summary>
        /// Constructor callback. The attribute marks the static method so it can be handed to
        /// native Lua code as a function pointer under ahead-of-time compilation; every callback in
        /// this class carries it. Only the parameterless MapLayerManager constructor is reachable
        /// from Lua.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int __CreateInstance(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // A stack size of 1 means the only value present is the class table passed in by
                // the call, i.e. no constructor arguments; with any extra argument the check fails
                // and the method reports invalid arguments.
                if (LuaAPI.lua_gettop(L) == 1)
                {
                    DRAVIREX.MapLayerManager instance = new DRAVIREX.MapLayerManager();
                    // The new manager is pushed as userdata and 1 is returned, which tells Lua the
                    // call produced one result.
                    translator.Push(L, instance);
                    return 1;
                }
            }
            catch (Exception e)
            {
                // luaL_error raises a Lua error and does not return normally, so the return
                // statement only satisfies the C# signature. The message includes the whole
                // exception text, stack trace included.
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            // Reached only when the argument count check above fails without throwing.
            return LuaAPI.luaL_error(L, "invalid arguments to DRAVIREX.MapLayerManager constructor!");
        }

        /// <summary>
        /// Lua form: layer = manager:AddLayer(name, layerType). Slot 1 is the manager, slot 2 the
        /// layer name, slot 3 the layer type; the created MapLayer is returned to Lua.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _m_AddLayer(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // If slot 1 is not a wrapped MapLayerManager, either this cast throws or the later
                // member access does, and the catch turns that into a Lua error; the same holds
                // for every instance callback below.
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)translator.FastGetCSObj(L, 1);
                // lua_tostring reads slot 2 as a string; a Lua number in that slot is accepted and
                // converted to its text form.
                string layerName = LuaAPI.lua_tostring(L, 2);
                DRAVIREX.MapLayer.LayerType layerType;
                // The enum is converted by the translator from whatever Lua value is in slot 3;
                // this code does not validate it against the enum's members.
                translator.Get<DRAVIREX.MapLayer.LayerType>(L, 3, out layerType);
                DRAVIREX.MapLayer layer = manager.AddLayer(layerName, layerType);
                translator.Push(L, layer);
                return 1;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        /// <summary>
        /// Lua form: bytes = manager:GetDynamicProjs(name). The byte array returned by the manager
        /// becomes a single Lua string.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _m_GetDynamicProjs(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)translator.FastGetCSObj(L, 1);
                string layerName = LuaAPI.lua_tostring(L, 2);
                byte[] projs = manager.GetDynamicProjs(layerName);
                // Lua strings may hold any byte values, so the array arrives intact; Lua code
                // reads it with string.byte, whose positions start at 1, so C# element 0 is
                // string.byte(bytes, 1).
                LuaAPI.lua_pushstring(L, projs);
                return 1;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        /// <summary>
        /// Lua form: manager:GetLayer(indexOrName). One Lua name covers two C# overloads, and the
        /// type of the single argument picks which one runs.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _m_GetLayer(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)translator.FastGetCSObj(L, 1);
                // The count includes the manager itself, so a single user argument gives 2.
                int argCount = LuaAPI.lua_gettop(L);

                // The number test comes first: manager:GetLayer(2) calls the int overload with 2.
                // A numeric string such as "2" has Lua type string and goes to the name overload
                // instead.
                if (argCount == 2 && LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER)
                {
                    int index = LuaAPI.xlua_tointeger(L, 2);
                    DRAVIREX.MapLayer layer = manager.GetLayer(index);
                    translator.Push(L, layer);
                    return 1;
                }
                // nil and strings both go to the name overload, so manager:GetLayer(nil) and
                // manager:GetLayer("ground") both reach GetLayer(string).
                if (argCount == 2 && (LuaAPI.lua_isnil(L, 2) || LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TSTRING))
                {
                    string layerName = LuaAPI.lua_tostring(L, 2);
                    DRAVIREX.MapLayer layer = manager.GetLayer(layerName);
                    translator.Push(L, layer);
                    return 1;
                }
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            // Reached for any other shape of call, such as no argument, two arguments, or a table
            // or boolean argument.
            return LuaAPI.luaL_error(L, "invalid arguments to DRAVIREX.MapLayerManager.GetLayer!");
        }

        /// <summary>
        /// Lua form: n = manager:GetLayerNum(). The int result is pushed as a Lua integer.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _m_GetLayerNum(IntPtr L)
        {
            try
            {
                // The translator is only needed here to unwrap slot 1, so it is not kept in a
                // local.
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                int layerNum = manager.GetLayerNum();
                LuaAPI.xlua_pushinteger(L, layerNum);
                return 1;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        /// <summary>
        /// Lua form: manager:RemoveLayer(layer). Returns no values to Lua.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _m_RemoveLayer(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)translator.FastGetCSObj(L, 1);
                // GetObject asks the translator for a MapLayer from slot 2; the explicit cast
                // throws if it hands back an object of another type, and that exception becomes a
                // Lua error.
                DRAVIREX.MapLayer layer = (DRAVIREX.MapLayer)translator.GetObject(L, 2, typeof(DRAVIREX.MapLayer));
                manager.RemoveLayer(layer);
                // Returning 0 tells Lua the call produced no results, so a Lua caller receives
                // nothing.
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        /// <summary>
        /// Lua form: manager:FixIndex(). Takes no arguments beyond the manager and returns nothing.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _m_FixIndex(IntPtr L)
        {
            try
            {
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                manager.FixIndex();
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        /// <summary>
        /// Lua form: manager:SetDynamicObject(name, index, value). Slot 2 is a string, slots 3 and
        /// 4 are read as integers.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _m_SetDynamicObject(IntPtr L)
        {
            try
            {
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                string layerName = LuaAPI.lua_tostring(L, 2);
                int index = LuaAPI.xlua_tointeger(L, 3);
                // In the default unchecked context the cast keeps only the low 8 bits, so 300
                // arrives as 44 (300 - 256) and -1 arrives as 255; Lua callers should keep the
                // value within 0 to 255.
                byte value = (byte)LuaAPI.xlua_tointeger(L, 4);
                manager.SetDynamicObject(layerName, index, value);
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        /// <summary>
        /// Lua form: path = manager:NewPath(). The MapPathPoints object the manager returns is
        /// pushed so Lua can hold it and later pass it to RemovePath.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _m_NewPath(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)translator.FastGetCSObj(L, 1);
                DRAVIREX.MapPathPoints path = manager.NewPath();
                translator.Push(L, path);
                return 1;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        /// <summary>
        /// Lua form: manager:RemovePath(path). Slot 2 must be a MapPathPoints userdata, such as one
        /// obtained from NewPath.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _m_RemovePath(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)translator.FastGetCSObj(L, 1);
                // The cast throws if the translator returns a non-MapPathPoints object, which
                // becomes a Lua error.
                DRAVIREX.MapPathPoints path = (DRAVIREX.MapPathPoints)translator.GetObject(L, 2, typeof(DRAVIREX.MapPathPoints));
                manager.RemovePath(path);
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        /// <summary>
        /// Lua form: manager:UpdateCamera() or manager:UpdateCamera(flag). Both shapes call the
        /// same C# method; the bare form passes false.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _m_UpdateCamera(IntPtr L)
        {
            try
            {
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                int argCount = LuaAPI.lua_gettop(L);

                // Only a real Lua boolean matches; manager:UpdateCamera(nil) or
                // manager:UpdateCamera(1) has two stack values but fails this test and then the
                // count test below, ending in the invalid-arguments error.
                if (argCount == 2 && LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TBOOLEAN)
                {
                    bool force = LuaAPI.lua_toboolean(L, 2);
                    manager.UpdateCamera(force);
                    return 0;
                }
                // No user argument: the call behaves exactly as UpdateCamera(false).
                if (argCount == 1)
                {
                    manager.UpdateCamera(false);
                    return 0;
                }
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            // Reached when neither shape matches, including calls with more than one user
            // argument.
            return LuaAPI.luaL_error(L, "invalid arguments to DRAVIREX.MapLayerManager.UpdateCamera!");
        }

        /// <summary>
        /// Lua form: manager:OnCameraChanged(). No arguments and no results.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _m_OnCameraChanged(IntPtr L)
        {
            try
            {
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                manager.OnCameraChanged();
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        /// <summary>
        /// Lua form: manager:InitGridInfo(n). Slot 2 is read as an integer.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _m_InitGridInfo(IntPtr L)
        {
            try
            {
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                // The Lua value is converted with xlua_tointeger and passed straight on with no
                // range check here.
                int gridInfo = LuaAPI.xlua_tointeger(L, 2);
                manager.InitGridInfo(gridInfo);
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        /// <summary>
        /// Lua form: manager:Render(context). Slot 2 must hold a ScriptableRenderContext that the
        /// translator can convert.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _m_Render(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)translator.FastGetCSObj(L, 1);
                UnityEngine.Rendering.ScriptableRenderContext context;
                // ScriptableRenderContext is a struct, so it is read through the generic Get with
                // an out parameter rather than through GetObject and a cast.
                translator.Get<UnityEngine.Rendering.ScriptableRenderContext>(L, 2, out context);
                manager.Render(context);
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        /// <summary>
        /// Lua form: manager:ResetTiles(). No arguments and no results.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _m_ResetTiles(IntPtr L)
        {
            try
            {
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                manager.ResetTiles();
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        /// <summary>
        /// Lua form: manager:DrawExportMap(name, color, layer, commandBuffer). Slot 2 is a string,
        /// slot 3 a Color, slot 4 a MapLayer and slot 5 a CommandBuffer.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _m_DrawExportMap(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)translator.FastGetCSObj(L, 1);
                string layerName = LuaAPI.lua_tostring(L, 2);
                UnityEngine.Color color;
                // Color is a struct and is read through the generic Get, like the render context
                // above.
                translator.Get(L, 3, out color);
                DRAVIREX.MapLayer layer = (DRAVIREX.MapLayer)translator.GetObject(L, 4, typeof(DRAVIREX.MapLayer));
                // The CommandBuffer is handed over as the same object Lua holds, so any commands
                // the manager records land in the buffer the Lua caller owns and later executes.
                UnityEngine.Rendering.CommandBuffer commandBuffer = (UnityEngine.Rendering.CommandBuffer)translator.GetObject(L, 5, typeof(UnityEngine.Rendering.CommandBuffer));
                manager.DrawExportMap(layerName, color, layer, commandBuffer);
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        /// <summary>
        /// Lua form: manager:DrawExportMapMaskLayer(name, color, layer, maskLayer, maskName,
        /// commandBuffer). Six user arguments occupy slots 2 through 7 in this order.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _m_DrawExportMapMaskLayer(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)translator.FastGetCSObj(L, 1);
                string layerName = LuaAPI.lua_tostring(L, 2);
                UnityEngine.Color color;
                translator.Get(L, 3, out color);
                DRAVIREX.MapLayer layer = (DRAVIREX.MapLayer)translator.GetObject(L, 4, typeof(DRAVIREX.MapLayer));
                // Two MapLayer arguments sit next to each other; swapping them in the Lua call is
                // not detected here because both pass the same type conversion.
                DRAVIREX.MapLayer maskLayer = (DRAVIREX.MapLayer)translator.GetObject(L, 5, typeof(DRAVIREX.MapLayer));
                // The second string is read from slot 6, after both layers, not next to the first
                // string in slot 2.
                string maskName = LuaAPI.lua_tostring(L, 6);
                UnityEngine.Rendering.CommandBuffer commandBuffer = (UnityEngine.Rendering.CommandBuffer)translator.GetObject(L, 7, typeof(UnityEngine.Rendering.CommandBuffer));
                manager.DrawExportMapMaskLayer(layerName, color, layer, maskLayer, maskName, commandBuffer);
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        /// <summary>
        /// Getter for manager.ScreenAreaSize. The value is boxed to object so the translator's
        /// general Push picks a Lua form from its runtime type.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_ScreenAreaSize(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)translator.FastGetCSObj(L, 1);
                translator.Push(L, (object)manager.ScreenAreaSize);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            // Only reached when the try block finished; the catch returns early with a Lua error
            // instead.
            return 1;
        }

        /// <summary>
        /// Getter for manager.ScreenTileSize, pushed as a Lua integer.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_ScreenTileSize(IntPtr L)
        {
            try
            {
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                LuaAPI.xlua_pushinteger(L, manager.ScreenTileSize);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        /// <summary>
        /// Getter for manager.VisibleTiles; read-only from Lua because no setter is registered for
        /// it.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_VisibleTiles(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)translator.FastGetCSObj(L, 1);
                translator.Push(L, (object)manager.VisibleTiles);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        /// <summary>
        /// Getter for manager.DisappearTiles; like VisibleTiles it has no setter entry.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_DisappearTiles(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)translator.FastGetCSObj(L, 1);
                translator.Push(L, (object)manager.DisappearTiles);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        /// <summary>
        /// Getter for manager.ScreenArea, pushed through the general object path.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_ScreenArea(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)translator.FastGetCSObj(L, 1);
                translator.Push(L, (object)manager.ScreenArea);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        /// <summary>
        /// Getter for manager.PathList. Lua receives the collection object itself, so changes Lua
        /// makes through it reach the manager's list.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_PathList(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)translator.FastGetCSObj(L, 1);
                translator.Push(L, (object)manager.PathList);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        /// <summary>
        /// Getter for manager.MainCamera; paired with _s_set_MainCamera below.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_MainCamera(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)translator.FastGetCSObj(L, 1);
                translator.Push(L, (object)manager.MainCamera);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        /// <summary>
        /// Getter for manager.Visible, pushed as a Lua boolean.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_Visible(IntPtr L)
        {
            try
            {
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                LuaAPI.lua_pushboolean(L, manager.Visible);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        /// <summary>
        /// Getter for manager.ResourceDynamicProjs, one of eleven TextAsset fields read the same
        /// way and assignable through the matching setters below.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_ResourceDynamicProjs(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)translator.FastGetCSObj(L, 1);
                translator.Push(L, (object)manager.ResourceDynamicProjs);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        /// <summary>
        /// Getter for manager.ColorDynamicProjs; same pattern as the other DynamicProjs getters.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_ColorDynamicProjs(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)translator.FastGetCSObj(L, 1);
                translator.Push(L, (object)manager.ColorDynamicProjs);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        /// <summary>
        /// Getter for manager.GroundDynamicProjs.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_GroundDynamicProjs(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)translator.FastGetCSObj(L, 1);
                translator.Push(L, (object)manager.GroundDynamicProjs);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        /// <summary>
        /// Getter for manager.huafenDynamicProjs; the Lua name keeps the C# field's casing.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_huafenDynamicProjs(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)translator.FastGetCSObj(L, 1);
                translator.Push(L, (object)manager.huafenDynamicProjs);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        /// <summary>
        /// Getter for manager.JunDynamicProjs.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_JunDynamicProjs(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)translator.FastGetCSObj(L, 1);
                translator.Push(L, (object)manager.JunDynamicProjs);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        /// <summary>
        /// Getter for manager.LandBaseDynamicProjs.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_LandBaseDynamicProjs(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)translator.FastGetCSObj(L, 1);
                translator.Push(L, (object)manager.LandBaseDynamicProjs);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        /// <summary>
        /// Getter for manager.RiverBaseDynamicProjs.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_RiverBaseDynamicProjs(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)translator.FastGetCSObj(L, 1);
                translator.Push(L, (object)manager.RiverBaseDynamicProjs);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        /// <summary>
        /// Getter for manager.ShadowDynamicProjs.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_ShadowDynamicProjs(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)translator.FastGetCSObj(L, 1);
                translator.Push(L, (object)manager.ShadowDynamicProjs);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        /// <summary>
        /// Getter for manager.TerrainDynamicProjs.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_TerrainDynamicProjs(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)translator.FastGetCSObj(L, 1);
                translator.Push(L, (object)manager.TerrainDynamicProjs);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        /// <summary>
        /// Getter for manager.WireDynamicProjs.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_WireDynamicProjs(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)translator.FastGetCSObj(L, 1);
                translator.Push(L, (object)manager.WireDynamicProjs);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        /// <summary>
        /// Getter for manager.ZhouDynamicProjs, the last of the DynamicProjs getters.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_ZhouDynamicProjs(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)translator.FastGetCSObj(L, 1);
                translator.Push(L, (object)manager.ZhouDynamicProjs);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        /// <summary>
        /// Getter for manager.MapData, a TextAsset field with a matching setter.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_MapData(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)translator.FastGetCSObj(L, 1);
                translator.Push(L, (object)manager.MapData);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        /// <summary>
        /// Getter for manager.mapDataStream; Lua receives the MemoryStream object, so reading from
        /// it in Lua moves the same stream position the manager sees.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_mapDataStream(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)translator.FastGetCSObj(L, 1);
                translator.Push(L, (object)manager.mapDataStream);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        /// <summary>
        /// Getter for manager.mapDataReader; the BinaryReader is shared with the manager in the
        /// same way as the stream.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_mapDataReader(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)translator.FastGetCSObj(L, 1);
                translator.Push(L, (object)manager.mapDataReader);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        /// <summary>
        /// Getter for manager.cankeMat, a Material field.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_cankeMat(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)translator.FastGetCSObj(L, 1);
                translator.Push(L, (object)manager.cankeMat);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        /// <summary>
        /// Getter for manager.pathLineRenderer, a LineRenderer field.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_pathLineRenderer(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)translator.FastGetCSObj(L, 1);
                translator.Push(L, (object)manager.pathLineRenderer);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        /// <summary>
        /// Getter for manager.exportMaterial, a Material field.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_exportMaterial(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)translator.FastGetCSObj(L, 1);
                translator.Push(L, (object)manager.exportMaterial);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        /// <summary>
        /// Getter for manager.BeforeLayerRenderCallback; pushes the delegate currently stored in
        /// the field.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_BeforeLayerRenderCallback(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)translator.FastGetCSObj(L, 1);
                translator.Push(L, (object)manager.BeforeLayerRenderCallback);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        /// <summary>
        /// Getter for manager.AfterLayerRenderCallback; pushes the delegate currently stored in the
        /// field.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_AfterLayerRenderCallback(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)translator.FastGetCSObj(L, 1);
                translator.Push(L, (object)manager.AfterLayerRenderCallback);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        /// <summary>
        /// Getter for manager.ViewPortChanged, an Action&lt;HashSet&lt;int&gt;, List&lt;int&gt;&gt;
        /// field.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_ViewPortChanged(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)translator.FastGetCSObj(L, 1);
                translator.Push(L, (object)manager.ViewPortChanged);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        /// <summary>
        /// Static getter: reads DRAVIREX.MapLayerManager.SetGridInfo without any instance, so the
        /// stack holds no manager and nothing is read from slot 1.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_SetGridInfo(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                translator.Push(L, (object)DRAVIREX.MapLayerManager.SetGridInfo);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        /// <summary>
        /// Static getter for the shared UpdateNewTiles delegate; like SetGridInfo it needs no
        /// instance.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _g_get_UpdateNewTiles(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                translator.Push(L, (object)DRAVIREX.MapLayerManager.UpdateNewTiles);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        /// <summary>
        /// Setter for manager.MainCamera = camera. Lua passes the manager in slot 1 and the
        /// assigned value in slot 2.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_MainCamera(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)translator.FastGetCSObj(L, 1);
                // The cast throws when slot 2 converts to something other than a Camera, and that
                // surfaces as a Lua error.
                manager.MainCamera = (UnityEngine.Camera)translator.GetObject(L, 2, typeof(UnityEngine.Camera));
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        /// <summary>
        /// Setter for manager.Visible. lua_toboolean follows Lua truthiness: only nil and false
        /// give false, so manager.Visible = 0 sets true.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_Visible(IntPtr L)
        {
            try
            {
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                manager.Visible = LuaAPI.lua_toboolean(L, 2);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        /// <summary>
        /// Setter for manager.ResourceDynamicProjs. Each DynamicProjs setter casts slot 2 to
        /// TextAsset, so a value of another type raises a Lua error rather than being stored.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_ResourceDynamicProjs(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)translator.FastGetCSObj(L, 1);
                manager.ResourceDynamicProjs = (UnityEngine.TextAsset)translator.GetObject(L, 2, typeof(UnityEngine.TextAsset));
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        /// <summary>
        /// Setter for manager.ColorDynamicProjs, same TextAsset conversion as the other
        /// DynamicProjs setters.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_ColorDynamicProjs(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)translator.FastGetCSObj(L, 1);
                manager.ColorDynamicProjs = (UnityEngine.TextAsset)translator.GetObject(L, 2, typeof(UnityEngine.TextAsset));
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        /// <summary>
        /// Setter for manager.GroundDynamicProjs.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_GroundDynamicProjs(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)translator.FastGetCSObj(L, 1);
                manager.GroundDynamicProjs = (UnityEngine.TextAsset)translator.GetObject(L, 2, typeof(UnityEngine.TextAsset));
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        /// <summary>
        /// Setter for manager.huafenDynamicProjs.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_huafenDynamicProjs(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)translator.FastGetCSObj(L, 1);
                manager.huafenDynamicProjs = (UnityEngine.TextAsset)translator.GetObject(L, 2, typeof(UnityEngine.TextAsset));
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        /// <summary>
        /// Setter for manager.JunDynamicProjs.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_JunDynamicProjs(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)translator.FastGetCSObj(L, 1);
                manager.JunDynamicProjs = (UnityEngine.TextAsset)translator.GetObject(L, 2, typeof(UnityEngine.TextAsset));
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        /// <summary>
        /// Setter for manager.LandBaseDynamicProjs.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_LandBaseDynamicProjs(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)translator.FastGetCSObj(L, 1);
                manager.LandBaseDynamicProjs = (UnityEngine.TextAsset)translator.GetObject(L, 2, typeof(UnityEngine.TextAsset));
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        /// <summary>
        /// Setter for manager.RiverBaseDynamicProjs.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_RiverBaseDynamicProjs(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)translator.FastGetCSObj(L, 1);
                manager.RiverBaseDynamicProjs = (UnityEngine.TextAsset)translator.GetObject(L, 2, typeof(UnityEngine.TextAsset));
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        /// <summary>
        /// Setter for manager.ShadowDynamicProjs.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_ShadowDynamicProjs(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)translator.FastGetCSObj(L, 1);
                manager.ShadowDynamicProjs = (UnityEngine.TextAsset)translator.GetObject(L, 2, typeof(UnityEngine.TextAsset));
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        /// <summary>
        /// Setter for manager.TerrainDynamicProjs.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_TerrainDynamicProjs(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)translator.FastGetCSObj(L, 1);
                manager.TerrainDynamicProjs = (UnityEngine.TextAsset)translator.GetObject(L, 2, typeof(UnityEngine.TextAsset));
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        /// <summary>
        /// Setter for manager.WireDynamicProjs.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_WireDynamicProjs(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)translator.FastGetCSObj(L, 1);
                manager.WireDynamicProjs = (UnityEngine.TextAsset)translator.GetObject(L, 2, typeof(UnityEngine.TextAsset));
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        /// <summary>
        /// Setter for manager.ZhouDynamicProjs, the last of the eleven DynamicProjs setters.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_ZhouDynamicProjs(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)translator.FastGetCSObj(L, 1);
                manager.ZhouDynamicProjs = (UnityEngine.TextAsset)translator.GetObject(L, 2, typeof(UnityEngine.TextAsset));
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        /// <summary>
        /// Setter for manager.MapData, converting slot 2 to a TextAsset.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_MapData(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)translator.FastGetCSObj(L, 1);
                manager.MapData = (UnityEngine.TextAsset)translator.GetObject(L, 2, typeof(UnityEngine.TextAsset));
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        /// <summary>
        /// Setter for manager.mapDataStream; slot 2 must convert to a System.IO.MemoryStream or the
        /// cast throws.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_mapDataStream(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)translator.FastGetCSObj(L, 1);
                manager.mapDataStream = (System.IO.MemoryStream)translator.GetObject(L, 2, typeof(System.IO.MemoryStream));
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        /// <summary>
        /// Setter for manager.mapDataReader; slot 2 must convert to a System.IO.BinaryReader. The
        /// stream and reader are assigned independently, so this code does not tie the reader to
        /// the stream set above.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_mapDataReader(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)translator.FastGetCSObj(L, 1);
                manager.mapDataReader = (System.IO.BinaryReader)translator.GetObject(L, 2, typeof(System.IO.BinaryReader));
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        /// <summary>
        /// Setter for manager.cankeMat, converting slot 2 to a Material.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_cankeMat(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)translator.FastGetCSObj(L, 1);
                manager.cankeMat = (UnityEngine.Material)translator.GetObject(L, 2, typeof(UnityEngine.Material));
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        /// <summary>
        /// Setter for manager.pathLineRenderer, converting slot 2 to a LineRenderer.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_pathLineRenderer(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)translator.FastGetCSObj(L, 1);
                manager.pathLineRenderer = (UnityEngine.LineRenderer)translator.GetObject(L, 2, typeof(UnityEngine.LineRenderer));
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        /// <summary>
        /// Setter for manager.exportMaterial, converting slot 2 to a Material.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_exportMaterial(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)translator.FastGetCSObj(L, 1);
                manager.exportMaterial = (UnityEngine.Material)translator.GetObject(L, 2, typeof(UnityEngine.Material));
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        /// <summary>
        /// Setter for manager.BeforeLayerRenderCallback. GetDelegate wraps the Lua value in slot 2
        /// as an Action&lt;string, CommandBuffer&gt;, so a Lua function(name, cmd) can be stored
        /// here.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_BeforeLayerRenderCallback(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)translator.FastGetCSObj(L, 1);
                // Plain assignment replaces any delegate already stored; a second Lua assignment
                // drops the first callback rather than adding to it.
                manager.BeforeLayerRenderCallback = translator.GetDelegate<Action<string, UnityEngine.Rendering.CommandBuffer>>(L, 2);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        /// <summary>
        /// Setter for manager.AfterLayerRenderCallback, with the same Action&lt;string,
        /// CommandBuffer&gt; shape and the same replace-not-combine behavior as the Before
        /// callback.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_AfterLayerRenderCallback(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)translator.FastGetCSObj(L, 1);
                manager.AfterLayerRenderCallback = translator.GetDelegate<Action<string, UnityEngine.Rendering.CommandBuffer>>(L, 2);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        /// <summary>
        /// Setter for manager.ViewPortChanged. The Lua function stored here receives a
        /// HashSet&lt;int&gt; and a List&lt;int&gt; as C# objects, not as Lua tables.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_ViewPortChanged(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                DRAVIREX.MapLayerManager manager = (DRAVIREX.MapLayerManager)translator.FastGetCSObj(L, 1);
                manager.ViewPortChanged = translator.GetDelegate<Action<HashSet<int>, List<int>>>(L, 2);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        /// <summary>
        /// Static setter: the assigned value is in slot 1 because there is no instance argument.
        /// The delegate lives on the class, so one assignment affects every manager.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_SetGridInfo(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // The Lua value is wrapped as Action<int, int>; the assignment replaces whatever
                // delegate was stored before.
                DRAVIREX.MapLayerManager.SetGridInfo = translator.GetDelegate<Action<int, int>>(L, 1);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        /// <summary>
        /// Static setter for UpdateNewTiles, reading its value from slot 1 like SetGridInfo.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
        private static int _s_set_UpdateNewTiles(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // The Lua value is wrapped as Action<int> and stored on the class, replacing any
                // earlier delegate for all managers.
                DRAVIREX.MapLayerManager.UpdateNewTiles = translator.GetDelegate<Action<int>>(L, 1);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }
    }
}
