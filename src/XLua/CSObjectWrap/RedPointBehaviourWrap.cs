/*
 * Exposes RedPointBehaviour to Lua through xLua. __Register installs four instance methods, five
 * getters and two setters, plus a class-table constructor. Every callback finds the
 * ObjectTranslator for the Lua state, takes the instance from stack slot 1, reads any argument
 * from slot 2, calls the C# member and reports how many values it pushed. Exceptions thrown in C#
 * become Lua errors carrying the exception text.
 */
using System;
using XLua;
using System.Collections.Generic;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;


namespace XLua.CSObjectWrap
{
    public class RedPointBehaviourWrap 
    {
        public static void __Register(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(RedPointBehaviour);
			// The arguments 0, 4, 5, 2 are the meta-function, method, getter and setter counts,
			// and they agree with the RegisterFunc calls that follow. Update them whenever a
			// binding is added or removed.
			Utils.BeginObjectRegister(type, L, translator, 0, 4, 5, 2, -1);
			
			
			// Lua calls these with colon syntax, so the behaviour object is always at slot 1
			// inside the _m_ callbacks.
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ResetPoint", _m_ResetPoint);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnRedPointNotify", _m_OnRedPointNotify);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "UpdateReds", _m_UpdateReds);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "RefPoints", _m_RefPoints);
			
			
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "MaxNum", _g_get_MaxNum);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "RedPointCount", _g_get_RedPointCount);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "RedPointRef", _g_get_RedPointRef);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "RedPointNum", _g_get_RedPointNum);
            // treeNode is bound under its lower-case name, so Lua code must use that exact
            // spelling for both reading and writing.
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "treeNode", _g_get_treeNode);
            
			// Only MaxNum and treeNode are writable from Lua; RedPointCount, RedPointRef and
			// RedPointNum have getters alone.
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "MaxNum", _s_set_MaxNum);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "treeNode", _s_set_treeNode);
            
			
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

		    // The class table gets __CreateInstance as its call handler and no static members.
		    Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
			
			
            Utils.EndClassRegister(type, L, translator);
        }

        
        /// <summary>
        /// Builds an instance only for a bare RedPointBehaviour() call, where the class table is
        /// the single value on the stack. Any argument leads to the invalid-arguments error.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    if(LuaAPI.lua_gettop(L) == 1)
                {
					RedPointBehaviour gen_ret = new RedPointBehaviour();
					translator.Push(L, gen_ret);
                    return 1;
                }
                
            } catch(Exception gen_e) {
                // luaL_error does not return normally; the return exists only to satisfy the int
                // signature.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to RedPointBehaviour constructor!");
            
        }
        
        
        
        
        
        /// <summary>
        /// Takes no arguments beyond the object and returns 0, so nothing is pushed.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_ResetPoint(RealStatePtr L)
        {
		    try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    RedPointBehaviour gen_to_be_invoked = (RedPointBehaviour)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    
                    gen_to_be_invoked.ResetPoint(  );
                    
                    
                    
                    return 0;
                }
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_OnRedPointNotify(RealStatePtr L)
        {
		    try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    
			    RedPointBehaviour gen_to_be_invoked = (RedPointBehaviour)translator.FastGetCSObj(L, 1);
                // A missing or nil argument reads as 0, so obj:OnRedPointNotify() notifies with 0
                // instead of raising an error.
                int rNum = LuaAPI.xlua_tointeger(L, 2);
            
            
                
                {
                    
                    gen_to_be_invoked.OnRedPointNotify( rNum );
                    
                    
                    
                    return 0;
                }
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Calls UpdateReds on the object and returns 0, so the Lua call yields no values.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_UpdateReds(RealStatePtr L)
        {
		    try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    RedPointBehaviour gen_to_be_invoked = (RedPointBehaviour)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    
                    gen_to_be_invoked.UpdateReds(  );
                    
                    
                    
                    return 0;
                }
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_RefPoints(RealStatePtr L)
        {
		    try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    RedPointBehaviour gen_to_be_invoked = (RedPointBehaviour)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    
                    // The List<RedPointNode> is pushed through the translator as one Lua value.
                    System.Collections.Generic.List<RedPointNode> gen_ret = gen_to_be_invoked.RefPoints(  );
                    translator.Push(L, gen_ret);
                        
                    
                    
                    
                    return 1;
                }
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        
        /// <summary>
        /// The integer getters push their value with xlua_pushinteger and always report one result.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_MaxNum(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			    RedPointBehaviour gen_to_be_invoked = (RedPointBehaviour)translator.FastGetCSObj(L, 1);
                LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.MaxNum);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_RedPointCount(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			    RedPointBehaviour gen_to_be_invoked = (RedPointBehaviour)translator.FastGetCSObj(L, 1);
                LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.RedPointCount);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_RedPointRef(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			    RedPointBehaviour gen_to_be_invoked = (RedPointBehaviour)translator.FastGetCSObj(L, 1);
                LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.RedPointRef);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_RedPointNum(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			    RedPointBehaviour gen_to_be_invoked = (RedPointBehaviour)translator.FastGetCSObj(L, 1);
                LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.RedPointNum);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_treeNode(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			    RedPointBehaviour gen_to_be_invoked = (RedPointBehaviour)translator.FastGetCSObj(L, 1);
                // treeNode is the only string getter and is pushed with lua_pushstring.
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.treeNode);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// Setters receive the object at slot 1 and the assigned value at slot 2. They return 0
        /// because an assignment gives nothing back to Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_MaxNum(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
			    RedPointBehaviour gen_to_be_invoked = (RedPointBehaviour)translator.FastGetCSObj(L, 1);
                // xlua_tointeger yields 0 for nil, so obj.MaxNum = nil stores 0 rather than
                // failing.
                gen_to_be_invoked.MaxNum = LuaAPI.xlua_tointeger(L, 2);
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_treeNode(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
			    RedPointBehaviour gen_to_be_invoked = (RedPointBehaviour)translator.FastGetCSObj(L, 1);
                // lua_tostring also converts a Lua number, so obj.treeNode = 5 stores the string
                // "5". Assigning nil stores null.
                gen_to_be_invoked.treeNode = LuaAPI.lua_tostring(L, 2);
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		
		
		
		
    }
}
