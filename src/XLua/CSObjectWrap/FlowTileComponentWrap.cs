/*
 * Lets Lua scripts use FlowTileComponent through xLua. Scripts get the SetFlowTile method, read
 * access to x and y, and read and write access to offset. __Register builds the tables and the
 * constructor. Each callback takes the component from stack slot 1 and reads its arguments from
 * the later slots. A C# exception is turned into a Lua error.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;


namespace XLua.CSObjectWrap
{
    using Utils = XLua.Utils;
    public class FlowTileComponentWrap 
    {
        public static void __Register(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(FlowTileComponent);
			// The counts 0, 1, 3, 1 give one method, three getters and one setter. x and y have
			// getters but no setter, so scripts can read them but cannot assign them directly.
			Utils.BeginObjectRegister(type, L, translator, 0, 1, 3, 1);
			
			
			
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetFlowTile", _m_SetFlowTile);
			
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "x", _g_get_x);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "y", _g_get_y);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "offset", _g_get_offset);
            
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "offset", _s_set_offset);
            
			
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
                // The constructor accepts one stack value. With any other count, creation is
                // skipped and the "invalid arguments" error is raised.
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    
                    FlowTileComponent __cl_gen_ret = new FlowTileComponent();
                    translator.Push(L, __cl_gen_ret);
                    
                    return 1;
                }
                
            }
            catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
            return LuaAPI.luaL_error(L, "invalid arguments to FlowTileComponent constructor!");
            
        }
        
        
        
        
        
        
        /// <summary>
        /// Expects the component in slot 1 and two integers in slots 2 and 3, as in
        /// tile:SetFlowTile(3, 5). In that example the call receives x = 3 and y = 5.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _m_SetFlowTile(RealStatePtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    FlowTileComponent __cl_gen_to_be_invoked = (FlowTileComponent)translator.FastGetCSObj(L, 1);
            
            
            {
                    // The slot 2 and slot 3 values are converted to C# ints before SetFlowTile is
                    // called.
                    int _x = LuaAPI.xlua_tointeger(L, 2);
                    int _y = LuaAPI.xlua_tointeger(L, 3);
                    
                    __cl_gen_to_be_invoked.SetFlowTile( _x, _y );
                    
                    
                    
                    // SetFlowTile is void, so 0 results are reported.
                    return 0;
                }
                
            } catch (System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }
        
		
        
        
        
        
        
        
        
        
		[MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_x(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    FlowTileComponent __cl_gen_to_be_invoked = (FlowTileComponent)translator.FastGetCSObj(L, 1);
                // x is pushed as a Lua integer. y below is pushed the same way.
                LuaAPI.xlua_pushinteger(L, __cl_gen_to_be_invoked.x);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_y(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    FlowTileComponent __cl_gen_to_be_invoked = (FlowTileComponent)translator.FastGetCSObj(L, 1);
                LuaAPI.xlua_pushinteger(L, __cl_gen_to_be_invoked.y);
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
			    FlowTileComponent __cl_gen_to_be_invoked = (FlowTileComponent)translator.FastGetCSObj(L, 1);
                // offset is a Vector2 and goes through the dedicated Vector2 push.
                translator.PushUnityEngineVector2(L, __cl_gen_to_be_invoked.offset);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_offset(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    FlowTileComponent __cl_gen_to_be_invoked = (FlowTileComponent)translator.FastGetCSObj(L, 1);
                // The Vector2 from slot 2 is read with the typed Get. offset is the only field
                // with a setter, so assigning x or y from a script has no entry here.
                UnityEngine.Vector2 __cl_gen_value;translator.Get(L, 2, out __cl_gen_value);
				__cl_gen_to_be_invoked.offset = __cl_gen_value;
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 0;
        }
        
		
		
		
		
    }
}
