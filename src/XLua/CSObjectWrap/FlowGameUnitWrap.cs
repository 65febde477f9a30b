/*
 * Lets Lua scripts use FlowGameUnit through xLua. __Register fills the per-object tables with four
 * methods and ten fields that can be both read and written, and it installs __CreateInstance as
 * the class constructor. Every callback follows one path: it looks up the ObjectTranslator for the
 * Lua state, takes the target object from stack slot 1 and converts any further arguments from the
 * slots after it. It then calls or reads or writes the C# member and returns how many values it
 * left on the stack. A C# exception thrown on the way is caught and raised again as a Lua error
 * that carries the exception text.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;


namespace XLua.CSObjectWrap
{
    using Utils = XLua.Utils;
    public class FlowGameUnitWrap 
    {
        /// <summary>
        /// Must run against a Lua state before scripts index a FlowGameUnit there. The Begin and
        /// End pairs bracket the registrations, so each RegisterFunc call between them adds its
        /// function under the given key to the object tables being built.
        /// </summary>
        public static void __Register(RealStatePtr L)
        {
			// The translator is looked up per Lua state, and every callback below finds it the
			// same way. Objects pushed by one translator are therefore read back by that same
			// translator.
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(FlowGameUnit);
			// The counts 0, 4, 10, 10 give the metamethods, methods, getters and setters
			// registered below. Keep them in step with the RegisterFunc calls whenever a member is
			// added or removed.
			Utils.BeginObjectRegister(type, L, translator, 0, 4, 10, 10);
			
			
			
			// These key strings are the names scripts use, as in unit:SetArmy(army, i). A renamed
			// C# method needs its key changed here too, or scripts lose the old name.
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetArmy", _m_SetArmy);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetName", _m_SetName);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "isSelfPlayer", _m_isSelfPlayer);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "UpdateLocation", _m_UpdateLocation);
			
			// Each getter key has a setter with the same name registered below, so all ten fields
			// can be both read and assigned from Lua.
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "img_panel", _g_get_img_panel);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "flowOffset", _g_get_flowOffset);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "img_state", _g_get_img_state);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "txt_name", _g_get_txt_name);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "img_bingzhong", _g_get_img_bingzhong);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "img_shiqi", _g_get_img_shiqi);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "txt_remain", _g_get_txt_remain);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "mul_panel", _g_get_mul_panel);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "txt_dui", _g_get_txt_dui);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "img_mianzhan", _g_get_img_mianzhan);
            
			// Setters take the new value from stack slot 2 and assign it straight onto the C#
			// object.
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "img_panel", _s_set_img_panel);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "flowOffset", _s_set_flowOffset);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "img_state", _s_set_img_state);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "txt_name", _s_set_txt_name);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "img_bingzhong", _s_set_img_bingzhong);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "img_shiqi", _s_set_img_shiqi);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "txt_remain", _s_set_txt_remain);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "mul_panel", _s_set_mul_panel);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "txt_dui", _s_set_txt_dui);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "img_mianzhan", _s_set_img_mianzhan);
            
			
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

		    // Registers __CreateInstance as the constructor of the class table, with zero static
		    // getters and setters.
		    Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
			
			Utils.EndClassRegister(type, L, translator);
        }
        
		/// <summary>
		/// Builds a FlowGameUnit when a script calls the class as a constructor.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
		{
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // A count of one value on the stack is accepted. For example, if the stack holds
                // two values because a script passed an extra argument, the check fails and
                // control drops to the "invalid arguments" error.
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    
                    FlowGameUnit __cl_gen_ret = new FlowGameUnit();
                    // The new object goes to Lua through the translator, and the return of 1 tells
                    // Lua that one result was pushed.
                    translator.Push(L, __cl_gen_ret);
                    
                    return 1;
                }
                
            }
            catch(System.Exception __gen_e) {
                // The exception text becomes the message of a Lua error, so the failure shows up
                // in the calling script.
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
            // Reached when the argument count check fails. There is no other constructor overload
            // to try.
            return LuaAPI.luaL_error(L, "invalid arguments to FlowGameUnit constructor!");
            
        }
        
        
        
        
        
        /// <summary>
        /// Expects the stack to hold the unit in slot 1, a GameScene.Army in slot 2 and an integer
        /// in slot 3, which is the layout that colon-call syntax produces.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _m_SetArmy(RealStatePtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    // If slot 1 does not hold a FlowGameUnit, the cast throws. If it yields null, the
			    // method call throws instead. Either exception reaches the catch and becomes a Lua
			    // error.
			    FlowGameUnit __cl_gen_to_be_invoked = (FlowGameUnit)translator.FastGetCSObj(L, 1);
            
            
            {
                    // The explicit cast throws if GetObject returns an object of another type.
                    // That exception is reported through the catch rather than being passed on as
                    // a wrong argument.
                    GameScene.Army _army = (GameScene.Army)translator.GetObject(L, 2, typeof(GameScene.Army));
                    // The Lua value in slot 3 is converted to a C# int before the call.
                    int _index = LuaAPI.xlua_tointeger(L, 3);
                    
                    __cl_gen_to_be_invoked.SetArmy( _army, _index );
                    
                    
                    
                    // SetArmy is void, so nothing is pushed and 0 results are reported to Lua.
                    return 0;
                }
                
            } catch (System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }
        
        /// <summary>
        /// Reads one argument, the army from slot 2, and forwards it to SetName. Like SetArmy, it
        /// pushes no results.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _m_SetName(RealStatePtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    FlowGameUnit __cl_gen_to_be_invoked = (FlowGameUnit)translator.FastGetCSObj(L, 1);
            
            
            {
                    GameScene.Army _army = (GameScene.Army)translator.GetObject(L, 2, typeof(GameScene.Army));
                    
                    __cl_gen_to_be_invoked.SetName( _army );
                    
                    
                    
                    return 0;
                }
                
            } catch (System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }
        
        /// <summary>
        /// Takes no arguments beyond the unit in slot 1 and returns one boolean to the script.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _m_isSelfPlayer(RealStatePtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    FlowGameUnit __cl_gen_to_be_invoked = (FlowGameUnit)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    
                        bool __cl_gen_ret = __cl_gen_to_be_invoked.isSelfPlayer(  );
                        // The C# bool becomes a Lua boolean, and the return of 1 makes it the
                        // call's single result.
                        LuaAPI.lua_pushboolean(L, __cl_gen_ret);
                    
                    
                    
                    return 1;
                }
                
            } catch (System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }
        
        /// <summary>
        /// Reads three arguments after the unit: an army from slot 2, a Vector3 from slot 3 and a
        /// 64-bit integer from slot 4.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _m_UpdateLocation(RealStatePtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    FlowGameUnit __cl_gen_to_be_invoked = (FlowGameUnit)translator.FastGetCSObj(L, 1);
            
            
            {
                    GameScene.Army _army = (GameScene.Army)translator.GetObject(L, 2, typeof(GameScene.Army));
                    // The Vector3 is read through the translator's typed Get with an out parameter
                    // instead of GetObject and a cast.
                    UnityEngine.Vector3 _localPos;translator.Get(L, 3, out _localPos);
                    // Read as a 64-bit integer so the C# long parameter receives the full value.
                    long _value = LuaAPI.lua_toint64(L, 4);
                    
                    __cl_gen_to_be_invoked.UpdateLocation( _army, _localPos, _value );
                    
                    
                    
                    // UpdateLocation is void, so no results are reported.
                    return 0;
                }
                
            } catch (System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }
        
		
        
        
        
        
        
		/// <summary>
		/// All ten getters share one shape: find the translator, fetch the unit from slot 1, push
		/// the field value and report one result.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_img_panel(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    FlowGameUnit __cl_gen_to_be_invoked = (FlowGameUnit)translator.FastGetCSObj(L, 1);
                // The Image reference is pushed through the generic Push, so scripts receive it as
                // a wrapped C# object.
                translator.Push(L, __cl_gen_to_be_invoked.img_panel);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            // Reached only when the try block finished without an exception. The catch path
            // returns through luaL_error instead.
            return 1;
        }
        
        /// <summary>
        /// flowOffset is a Vector2. It goes through the translator's dedicated Vector2 push rather
        /// than the generic Push used for the reference fields.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_flowOffset(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    FlowGameUnit __cl_gen_to_be_invoked = (FlowGameUnit)translator.FastGetCSObj(L, 1);
                translator.PushUnityEngineVector2(L, __cl_gen_to_be_invoked.flowOffset);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_img_state(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    FlowGameUnit __cl_gen_to_be_invoked = (FlowGameUnit)translator.FastGetCSObj(L, 1);
                translator.Push(L, __cl_gen_to_be_invoked.img_state);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_txt_name(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    FlowGameUnit __cl_gen_to_be_invoked = (FlowGameUnit)translator.FastGetCSObj(L, 1);
                // txt_name holds a TextMeshProUGUI. It is pushed like the Image fields, as a
                // reference to the same C# component.
                translator.Push(L, __cl_gen_to_be_invoked.txt_name);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_img_bingzhong(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    FlowGameUnit __cl_gen_to_be_invoked = (FlowGameUnit)translator.FastGetCSObj(L, 1);
                translator.Push(L, __cl_gen_to_be_invoked.img_bingzhong);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_img_shiqi(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    FlowGameUnit __cl_gen_to_be_invoked = (FlowGameUnit)translator.FastGetCSObj(L, 1);
                translator.Push(L, __cl_gen_to_be_invoked.img_shiqi);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_txt_remain(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    FlowGameUnit __cl_gen_to_be_invoked = (FlowGameUnit)translator.FastGetCSObj(L, 1);
                translator.Push(L, __cl_gen_to_be_invoked.txt_remain);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_mul_panel(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    FlowGameUnit __cl_gen_to_be_invoked = (FlowGameUnit)translator.FastGetCSObj(L, 1);
                // mul_panel is a GameObject and is pushed as a reference like the other object
                // fields.
                translator.Push(L, __cl_gen_to_be_invoked.mul_panel);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_txt_dui(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    FlowGameUnit __cl_gen_to_be_invoked = (FlowGameUnit)translator.FastGetCSObj(L, 1);
                translator.Push(L, __cl_gen_to_be_invoked.txt_dui);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_img_mianzhan(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    FlowGameUnit __cl_gen_to_be_invoked = (FlowGameUnit)translator.FastGetCSObj(L, 1);
                translator.Push(L, __cl_gen_to_be_invoked.img_mianzhan);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// All ten setters share one shape: the unit is in slot 1 and the new value in slot 2, and
        /// nothing is returned to Lua.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_img_panel(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    FlowGameUnit __cl_gen_to_be_invoked = (FlowGameUnit)translator.FastGetCSObj(L, 1);
                // A value that GetObject does not return as an Image makes the cast throw. The
                // field then keeps its old value and the script gets a Lua error.
                UnityEngine.UI.Image __cl_gen_value = (UnityEngine.UI.Image)translator.GetObject(L, 2, typeof(UnityEngine.UI.Image));
				__cl_gen_to_be_invoked.img_panel = __cl_gen_value;
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            // A setter reports zero results, because an assignment from Lua expects none.
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_flowOffset(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    FlowGameUnit __cl_gen_to_be_invoked = (FlowGameUnit)translator.FastGetCSObj(L, 1);
                // The Vector2 is read through the typed Get with an out parameter, matching the
                // dedicated push used by the flowOffset getter.
                UnityEngine.Vector2 __cl_gen_value;translator.Get(L, 2, out __cl_gen_value);
				__cl_gen_to_be_invoked.flowOffset = __cl_gen_value;
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_img_state(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    FlowGameUnit __cl_gen_to_be_invoked = (FlowGameUnit)translator.FastGetCSObj(L, 1);
                UnityEngine.UI.Image __cl_gen_value = (UnityEngine.UI.Image)translator.GetObject(L, 2, typeof(UnityEngine.UI.Image));
				__cl_gen_to_be_invoked.img_state = __cl_gen_value;
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_txt_name(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    FlowGameUnit __cl_gen_to_be_invoked = (FlowGameUnit)translator.FastGetCSObj(L, 1);
                // The value must come back from GetObject as a TextMeshProUGUI, or the cast throws
                // and the assignment is skipped.
                TMPro.TextMeshProUGUI __cl_gen_value = (TMPro.TextMeshProUGUI)translator.GetObject(L, 2, typeof(TMPro.TextMeshProUGUI));
				__cl_gen_to_be_invoked.txt_name = __cl_gen_value;
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_img_bingzhong(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    FlowGameUnit __cl_gen_to_be_invoked = (FlowGameUnit)translator.FastGetCSObj(L, 1);
                UnityEngine.UI.Image __cl_gen_value = (UnityEngine.UI.Image)translator.GetObject(L, 2, typeof(UnityEngine.UI.Image));
				__cl_gen_to_be_invoked.img_bingzhong = __cl_gen_value;
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_img_shiqi(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    FlowGameUnit __cl_gen_to_be_invoked = (FlowGameUnit)translator.FastGetCSObj(L, 1);
                UnityEngine.UI.Image __cl_gen_value = (UnityEngine.UI.Image)translator.GetObject(L, 2, typeof(UnityEngine.UI.Image));
				__cl_gen_to_be_invoked.img_shiqi = __cl_gen_value;
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_txt_remain(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    FlowGameUnit __cl_gen_to_be_invoked = (FlowGameUnit)translator.FastGetCSObj(L, 1);
                TMPro.TextMeshProUGUI __cl_gen_value = (TMPro.TextMeshProUGUI)translator.GetObject(L, 2, typeof(TMPro.TextMeshProUGUI));
				__cl_gen_to_be_invoked.txt_remain = __cl_gen_value;
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_mul_panel(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    FlowGameUnit __cl_gen_to_be_invoked = (FlowGameUnit)translator.FastGetCSObj(L, 1);
                // The value must come back from GetObject as a GameObject. The same rule applies
                // here as for the Image and text fields.
                UnityEngine.GameObject __cl_gen_value = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
				__cl_gen_to_be_invoked.mul_panel = __cl_gen_value;
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_txt_dui(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    FlowGameUnit __cl_gen_to_be_invoked = (FlowGameUnit)translator.FastGetCSObj(L, 1);
                TMPro.TextMeshProUGUI __cl_gen_value = (TMPro.TextMeshProUGUI)translator.GetObject(L, 2, typeof(TMPro.TextMeshProUGUI));
				__cl_gen_to_be_invoked.txt_dui = __cl_gen_value;
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_img_mianzhan(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    FlowGameUnit __cl_gen_to_be_invoked = (FlowGameUnit)translator.FastGetCSObj(L, 1);
                UnityEngine.UI.Image __cl_gen_value = (UnityEngine.UI.Image)translator.GetObject(L, 2, typeof(UnityEngine.UI.Image));
				// Last of the setters. It assigns the Image taken from slot 2 to img_mianzhan with
				// the same cast check as the other Image fields.
				__cl_gen_to_be_invoked.img_mianzhan = __cl_gen_value;
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 0;
        }
        
		
		
		
		
    }
}
