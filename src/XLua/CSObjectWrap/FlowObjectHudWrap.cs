/*
 * Lets Lua scripts use FlowObjectHud through xLua. The bridge exposes four fields, which scripts
 * can read and write, and a constructor that takes no arguments. __Register puts the getters,
 * setters and constructor into the Lua state's tables. Each callback finds the ObjectTranslator
 * for the state, takes the HUD object from stack slot 1 and either pushes a field or assigns the
 * value from slot 2. Any C# exception becomes a Lua error that carries its text.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;


namespace XLua.CSObjectWrap
{
    using Utils = XLua.Utils;
    public class FlowObjectHudWrap 
    {
        public static void __Register(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(FlowObjectHud);
			// The counts 0, 0, 4, 4 mean no metamethods, no methods, four getters and four
			// setters, which matches the registrations below.
			Utils.BeginObjectRegister(type, L, translator, 0, 0, 4, 4);
			
			
			
			
			
			// FlowObject and _flowObject are registered as separate keys, each with its own getter
			// and setter. Scripts can read or assign either one by name.
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "FlowObject", _g_get_FlowObject);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "offset", _g_get_offset);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "viewCamera", _g_get_viewCamera);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "_flowObject", _g_get__flowObject);
            
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "FlowObject", _s_set_FlowObject);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "offset", _s_set_offset);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "viewCamera", _s_set_viewCamera);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "_flowObject", _s_set__flowObject);
            
			
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

		    Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
			
			Utils.EndClassRegister(type, L, translator);
        }
        
		[MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
		{
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // The constructor accepts one stack value. Any other count skips creation and
                // falls through to the "invalid arguments" error.
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    
                    FlowObjectHud __cl_gen_ret = new FlowObjectHud();
                    translator.Push(L, __cl_gen_ret);
                    
                    return 1;
                }
                
            }
            catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
            return LuaAPI.luaL_error(L, "invalid arguments to FlowObjectHud constructor!");
            
        }
        
        
        
        
        
		
        
        
        
        
        
		/// <summary>
		/// Pushes the Transform held in FlowObject as a reference and reports one result.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_FlowObject(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    FlowObjectHud __cl_gen_to_be_invoked = (FlowObjectHud)translator.FastGetCSObj(L, 1);
                translator.Push(L, __cl_gen_to_be_invoked.FlowObject);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_offset(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    FlowObjectHud __cl_gen_to_be_invoked = (FlowObjectHud)translator.FastGetCSObj(L, 1);
                // offset is a Vector3 and goes through the translator's dedicated Vector3 push
                // rather than the generic Push.
                translator.PushUnityEngineVector3(L, __cl_gen_to_be_invoked.offset);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_viewCamera(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    FlowObjectHud __cl_gen_to_be_invoked = (FlowObjectHud)translator.FastGetCSObj(L, 1);
                // Pushes the Camera reference held by the HUD. The getters for the other reference
                // fields follow the same shape.
                translator.Push(L, __cl_gen_to_be_invoked.viewCamera);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get__flowObject(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    FlowObjectHud __cl_gen_to_be_invoked = (FlowObjectHud)translator.FastGetCSObj(L, 1);
                translator.Push(L, __cl_gen_to_be_invoked._flowObject);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_FlowObject(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    FlowObjectHud __cl_gen_to_be_invoked = (FlowObjectHud)translator.FastGetCSObj(L, 1);
                // The cast throws if slot 2 does not come back as a Transform. The exception is
                // reported as a Lua error and the field is left unchanged.
                UnityEngine.Transform __cl_gen_value = (UnityEngine.Transform)translator.GetObject(L, 2, typeof(UnityEngine.Transform));
				__cl_gen_to_be_invoked.FlowObject = __cl_gen_value;
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_offset(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    FlowObjectHud __cl_gen_to_be_invoked = (FlowObjectHud)translator.FastGetCSObj(L, 1);
                // The Vector3 is read with the typed Get and an out parameter, mirroring the
                // Vector3 push in the offset getter.
                UnityEngine.Vector3 __cl_gen_value;translator.Get(L, 2, out __cl_gen_value);
				__cl_gen_to_be_invoked.offset = __cl_gen_value;
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_viewCamera(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    FlowObjectHud __cl_gen_to_be_invoked = (FlowObjectHud)translator.FastGetCSObj(L, 1);
                // The value in slot 2 must come back as a Camera, or the cast fails and the
                // assignment does not happen.
                UnityEngine.Camera __cl_gen_value = (UnityEngine.Camera)translator.GetObject(L, 2, typeof(UnityEngine.Camera));
				__cl_gen_to_be_invoked.viewCamera = __cl_gen_value;
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set__flowObject(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    FlowObjectHud __cl_gen_to_be_invoked = (FlowObjectHud)translator.FastGetCSObj(L, 1);
                // Writes _flowObject directly. The setter for the FlowObject key above goes
                // through its own callback.
                UnityEngine.Transform __cl_gen_value = (UnityEngine.Transform)translator.GetObject(L, 2, typeof(UnityEngine.Transform));
				__cl_gen_to_be_invoked._flowObject = __cl_gen_value;
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 0;
        }
        
		
		
		
		
    }
}
