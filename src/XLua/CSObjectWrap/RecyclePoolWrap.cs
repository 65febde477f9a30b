/*
 * Exposes RecyclePool to Lua through xLua. __Register builds the object metatable with nine
 * instance methods and three read-only getters, then the class table, whose call creates a new
 * pool. Each callback looks up the ObjectTranslator for the Lua state, reads the pool from stack
 * slot 1, converts the remaining Lua arguments and calls the C# member. It then pushes any result
 * and returns how many values it left for Lua. Any C# exception becomes a Lua error with the
 * exception text, and overloaded methods such as NewChild are chosen by checking argument count
 * and Lua types in a fixed order.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;


namespace XLua.CSObjectWrap
{
    /// <summary>
    /// Holds only static callbacks and keeps no state between calls, so every call takes its pool
    /// instance from the Lua stack.
    /// </summary>
    public class RecyclePoolWrap 
    {
        /// <summary>
        /// Object-side registration is finished before class-side registration starts. Each Begin
        /// call opens a table that its matching End call closes, so any new RegisterFunc line
        /// belongs between the right pair.
        /// </summary>
        public static void __Register(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(RecyclePool);
			// The arguments 0, 9, 3, 0 are the meta-function, method, getter and setter counts,
			// and they agree with the RegisterFunc calls below. Change them together whenever a
			// binding is added or removed.
			Utils.BeginObjectRegister(type, L, translator, 0, 9, 3, 0, -1);
			
			
			// Lua calls these methods with colon syntax, so the pool arrives as argument 1 in
			// every _m_ callback and real arguments start at slot 2.
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ResetAll", _m_ResetAll);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "Recycle", _m_Recycle);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "Recycle2", _m_Recycle2);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "RecycleItem", _m_RecycleItem);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "RecycleTemp", _m_RecycleTemp);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ClearAllTemps", _m_ClearAllTemps);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetAllItems", _m_GetAllItems);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "NewChild", _m_NewChild);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "NewChildWith", _m_NewChildWith);
			
			
			// Only getters are registered for these three names; there is no setter entry for any
			// of them.
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "Parent", _g_get_Parent);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "PrefabCot", _g_get_PrefabCot);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "RecycleItemCount", _g_get_RecycleItemCount);
            
			
			// The null arguments leave the C# indexer, new-indexer, base type and array indexer
			// slots empty.
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

		    // Registers __CreateInstance as the function that runs when Lua calls the RecyclePool
		    // class table. No static functions, getters or setters are added before
		    // EndClassRegister.
		    Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
			
			
            Utils.EndClassRegister(type, L, translator);
        }

        
        /// <summary>
        /// Accepts only a bare RecyclePool() call. The class table itself sits at slot 1, so a
        /// stack height of 1 means no user arguments were passed. Any extra argument skips the
        /// branch and ends in the invalid-arguments error below.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    if(LuaAPI.lua_gettop(L) == 1)
                {
					RecyclePool gen_ret = new RecyclePool();
					translator.Push(L, gen_ret);
                    return 1;
                }
                
            } catch(Exception gen_e) {
                // luaL_error raises the Lua error and does not return normally; the return only
                // satisfies the int signature. The message uses the exception's full text, stack
                // trace included.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached only when the stack-height check fails, for example RecyclePool(1).
            return LuaAPI.luaL_error(L, "invalid arguments to RecyclePool constructor!");
            
        }
        
        
        
        
        
        /// <summary>
        /// Takes nothing beyond the pool and returns 0, so the Lua call yields no values.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_ResetAll(RealStatePtr L)
        {
		    try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    // FastGetCSObj reads slot 1 without a type check. If Lua passes a different C#
			    // object the cast throws, and the catch turns that into a Lua error.
			    RecyclePool gen_to_be_invoked = (RecyclePool)translator.FastGetCSObj(L, 1);
            
            
                    
                    {
                        
                        gen_to_be_invoked.ResetAll(  );
                        
                        
                        
                        return 0;
                    }
                    
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Converts argument 2 to a GameObject through the translator and returns the pool's bool
        /// as exactly one Lua boolean.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_Recycle(RealStatePtr L)
        {
		    try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    
			    RecyclePool gen_to_be_invoked = (RecyclePool)translator.FastGetCSObj(L, 1);
                UnityEngine.GameObject _go = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            
            
                
                {
                    
                    bool gen_ret = gen_to_be_invoked.Recycle( _go );
                    LuaAPI.lua_pushboolean(L, gen_ret);
                        
                    
                    
                    
                    return 1;
                }
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Same shape as Recycle, but argument 2 is converted as a UnityEngine.Component, so Lua
        /// can hand over a component instead of a GameObject.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_Recycle2(RealStatePtr L)
        {
		    try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    
			    RecyclePool gen_to_be_invoked = (RecyclePool)translator.FastGetCSObj(L, 1);
                UnityEngine.Component _comp = (UnityEngine.Component)translator.GetObject(L, 2, typeof(UnityEngine.Component));
            
            
                
                {
                    
                    bool gen_ret = gen_to_be_invoked.Recycle2( _comp );
                    LuaAPI.lua_pushboolean(L, gen_ret);
                        
                    
                    
                    
                    return 1;
                }
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// RecycleItem and RecycleTemp both take a RecyclePoolItem at slot 2 and differ only in
        /// which pool method they call. Each returns one Lua boolean.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_RecycleItem(RealStatePtr L)
        {
		    try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    
			    RecyclePool gen_to_be_invoked = (RecyclePool)translator.FastGetCSObj(L, 1);
                RecyclePoolItem _pitem = (RecyclePoolItem)translator.GetObject(L, 2, typeof(RecyclePoolItem));
            
            
                
                {
                    
                    bool gen_ret = gen_to_be_invoked.RecycleItem( _pitem );
                    LuaAPI.lua_pushboolean(L, gen_ret);
                        
                    
                    
                    
                    return 1;
                }
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_RecycleTemp(RealStatePtr L)
        {
		    try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    
			    RecyclePool gen_to_be_invoked = (RecyclePool)translator.FastGetCSObj(L, 1);
                RecyclePoolItem _pitem = (RecyclePoolItem)translator.GetObject(L, 2, typeof(RecyclePoolItem));
            
            
                
                {
                    
                    bool gen_ret = gen_to_be_invoked.RecycleTemp( _pitem );
                    LuaAPI.lua_pushboolean(L, gen_ret);
                        
                    
                    
                    
                    return 1;
                }
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Clears through the pool and returns 0, so Lua gets no result back.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_ClearAllTemps(RealStatePtr L)
        {
		    try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    RecyclePool gen_to_be_invoked = (RecyclePool)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    
                    gen_to_be_invoked.ClearAllTemps(  );
                    
                    
                    
                    return 0;
                }
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_GetAllItems(RealStatePtr L)
        {
		    try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    
			    RecyclePool gen_to_be_invoked = (RecyclePool)translator.FastGetCSObj(L, 1);
                // lua_toboolean treats nil or an absent argument as false and every other value, 0
                // included, as true. So pool:GetAllItems() asks for items without temps.
                bool _includeTemp = LuaAPI.lua_toboolean(L, 2);
                // A missing layer reads as 0. For example, pool:GetAllItems(true) passes
                // includeTemp true and layer 0.
                int _layer = LuaAPI.xlua_tointeger(L, 3);
            
            
                
                {
                    
                    RecyclePoolItem[] gen_ret = gen_to_be_invoked.GetAllItems( _includeTemp, _layer );
                    // The array is pushed through the translator as one value, not spread into
                    // separate Lua results.
                    translator.Push(L, gen_ret);
                        
                    
                    
                    
                    return 1;
                }
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Resolves three C# overloads by stack height: 3 (pool, name, flag), 2 (pool, name) and 1
        /// (pool only), tried in that order. The first branch that matches returns its item.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_NewChild(RealStatePtr L)
        {
		    try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
			    RecyclePool gen_to_be_invoked = (RecyclePool)translator.FastGetCSObj(L, 1);
            
            
            
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // Slot 2 may be nil or a string, and slot 3 must be a real boolean. So
                // pool:NewChild("x", 1) fails here, and with three values on the stack it matches
                // no later branch either, ending in the invalid-arguments error.
                if(gen_param_count == 3&& (LuaAPI.lua_isnil(L, 2) || LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TSTRING)&& LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 3)) 
                {
                    // lua_tostring on nil gives null, so pool:NewChild(nil, true) reaches C# with
                    // a null name.
                    string _cname = LuaAPI.lua_tostring(L, 2);
                    bool _ignorePooled = LuaAPI.lua_toboolean(L, 3);
                    
                        RecyclePoolItem gen_ret = gen_to_be_invoked.NewChild( _cname, _ignorePooled );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                // A number at slot 2 is rejected even though lua_tostring could convert it,
                // because the check asks for LUA_TSTRING exactly.
                if(gen_param_count == 2&& (LuaAPI.lua_isnil(L, 2) || LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TSTRING)) 
                {
                    string _cname = LuaAPI.lua_tostring(L, 2);
                    
                        RecyclePoolItem gen_ret = gen_to_be_invoked.NewChild( _cname );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                // Only the pool is on the stack, as in pool:NewChild(), so the parameterless
                // overload runs.
                if(gen_param_count == 1) 
                {
                    
                        RecyclePoolItem gen_ret = gen_to_be_invoked.NewChild(  );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached when no branch matched, such as a wrong type at slot 2 or more than three
            // values.
            return LuaAPI.luaL_error(L, "invalid arguments to RecyclePool.NewChild!");
        }
        
        /// <summary>
        /// Has only two overloads, both needing a Lua number at slot 2. Unlike NewChild there is no
        /// form that takes no arguments, so pool:NewChildWith() raises the invalid-arguments error.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_NewChildWith(RealStatePtr L)
        {
		    try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
			    RecyclePool gen_to_be_invoked = (RecyclePool)translator.FastGetCSObj(L, 1);
            
            
            
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 3&& LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 2)&& LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 3)) 
                {
                    // For example, pool:NewChildWith(2, false) takes this branch with index 2 and
                    // ignorePooled false.
                    int _index = LuaAPI.xlua_tointeger(L, 2);
                    bool _ignorePooled = LuaAPI.lua_toboolean(L, 3);
                    
                        RecyclePoolItem gen_ret = gen_to_be_invoked.NewChildWith( _index, _ignorePooled );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                // Two values with a number at slot 2, as in pool:NewChildWith(4), use the overload
                // that takes only the index.
                if(gen_param_count == 2&& LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 2)) 
                {
                    int _index = LuaAPI.xlua_tointeger(L, 2);
                    
                        RecyclePoolItem gen_ret = gen_to_be_invoked.NewChildWith( _index );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to RecyclePool.NewChildWith!");
        }
        
        
        
        /// <summary>
        /// Getters receive the pool at slot 1 and push one value. The return 1 sits after the try
        /// because the catch exits through luaL_error.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_Parent(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			    RecyclePool gen_to_be_invoked = (RecyclePool)translator.FastGetCSObj(L, 1);
                // Parent is pushed through the translator as an object, while the two integer
                // getters below use xlua_pushinteger.
                translator.Push(L, gen_to_be_invoked.Parent);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_PrefabCot(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			    RecyclePool gen_to_be_invoked = (RecyclePool)translator.FastGetCSObj(L, 1);
                // PrefabCot reaches Lua as an integer.
                LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.PrefabCot);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_RecycleItemCount(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			    RecyclePool gen_to_be_invoked = (RecyclePool)translator.FastGetCSObj(L, 1);
                // RecycleItemCount is read on each access, so Lua sees the pool's current value
                // rather than a cached copy.
                LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.RecycleItemCount);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        
        
        
    }
}
