/*
 * Exposes ThreeCountries.MapTileManager to Lua scripts through xLua. __Register fills the Lua-side
 * tables that bind a constructor, seventeen instance methods, two static functions, twelve
 * instance fields and four static integer fields to the static callbacks below. Each callback
 * reads its arguments from the Lua stack, calls the matching MapTileManager member and pushes any
 * results back. It then returns how many values it left for Lua. Instance callbacks take the
 * target object from stack slot 1 and arguments from slot 2 on, while static callbacks start at
 * slot 1. Any C# exception becomes a Lua error that carries the exception text, so a script can
 * catch it with pcall.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;

namespace XLua.CSObjectWrap
{
    /// <summary>
    /// Has only static members and keeps no state of its own. Every value read or written here
    /// lives in a MapTileManager instance or in that class's static fields.
    /// </summary>
    public class ThreeCountriesMapTileManagerWrap
    {
        /// <summary>
        /// Runs for one Lua state and has two phases. The object phase fills the table shared by
        /// all MapTileManager userdata, so obj:Method() and obj.field resolve there. The class
        /// phase fills the table scripts reach by the type name, which holds the constructor, the
        /// static functions and the static fields. Each RegisterFunc call works on the tables its
        /// Begin call set up, so it has to stay between that Begin call and the matching End call.
        /// </summary>
        public static void __Register(RealStatePtr L)
        {
            // The translator bound to this Lua state converts values between Lua and C#. Instance
            // callbacks look it up again from L instead of keeping it in a field, which lets the
            // same wrapper serve more than one state.
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(ThreeCountries.MapTileManager);
            // The 0, 17, 12 and 12 size the object tables: no extra metamethods, then the
            // seventeen method registrations, twelve getters and twelve setters that follow.
            // Adding or removing a bound member means changing the matching count here too.
            Utils.BeginObjectRegister(type, L, translator, 0, 17, 12, 12, -1);
			
			
            
			// Methods under METHOD_IDX are called from Lua with the colon form, obj:DoClick(pos).
			// The colon matters because each callback expects the receiving object in slot 1 and
			// its first real argument in slot 2.
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "DoClick", _m_DoClick);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "DoCreateAllTile", _m_DoCreateAllTile);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "AddMarchShadow", _m_AddMarchShadow);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "DoUpdate", _m_DoUpdate);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "DoUpdateAllMask", _m_DoUpdateAllMask);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "DoUpdateMask", _m_DoUpdateMask);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "DoShowOrHideMask", _m_DoShowOrHideMask);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "DoResetMaskState", _m_DoResetMaskState);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetCamaraView", _m_GetCamaraView);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "DoMoveToPos", _m_DoMoveToPos);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetMapTileIndexByTilePos", _m_GetMapTileIndexByTilePos);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "DoRegister", _m_DoRegister);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "DoOutPutLog", _m_DoOutPutLog);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "DoSetSelectTilePos", _m_DoSetSelectTilePos);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "DoWorld2Tile", _m_DoWorld2Tile);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "DoTile2World", _m_DoTile2World);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "DoWorldOffset", _m_DoWorldOffset);
			
			
			// Getters run when Lua reads a field, so reading obj._offset calls _g_get__offset. The
			// Lua-side names are the C# field names exactly, leading underscores included.
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "_logger", _g_get__logger);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_showTileMap", _g_get_m_showTileMap);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "m_selfs", _g_get_m_selfs);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "posMap", _g_get_posMap);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "_camera", _g_get__camera);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "_tileGrid", _g_get__tileGrid);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "_maskGrid", _g_get__maskGrid);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "_cityGrid", _g_get__cityGrid);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "_selectKuang", _g_get__selectKuang);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "_offset", _g_get__offset);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "testMaskTile", _g_get_testMaskTile);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "testMaskTile1", _g_get_testMaskTile1);
            
			// Setters mirror the twelve getters name for name, so each exposed instance field can
			// be both read and assigned from Lua, including the collections and the scene object
			// references.
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "_logger", _s_set__logger);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_showTileMap", _s_set_m_showTileMap);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "m_selfs", _s_set_m_selfs);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "posMap", _s_set_posMap);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "_camera", _s_set__camera);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "_tileGrid", _s_set__tileGrid);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "_maskGrid", _s_set__maskGrid);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "_cityGrid", _s_set__cityGrid);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "_selectKuang", _s_set__selectKuang);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "_offset", _s_set__offset);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "testMaskTile", _s_set_testMaskTile);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "testMaskTile1", _s_set_testMaskTile1);
            
			// Passing nulls adds no custom metamethods and no extra index or newindex handlers, so
			// the object table holds only the registrations made above.
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

            // __CreateInstance answers a call on the class table, such as MapTileManager() from
            // Lua. The two 4s match the four static getters and four static setters registered
            // below.
            Utils.BeginClassRegister(type, L, __CreateInstance, 3, 4, 4);
            // Static functions have no receiver. Lua calls them with a dot, as in
            // MapTileManager.DoTile2Index(x, y), and their callbacks read arguments from slot 1.
            Utils.RegisterFunc(L, Utils.CLS_IDX, "DoIndex2Tile", _m_DoIndex2Tile_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "DoTile2Index", _m_DoTile2Index_xlua_st_);
            
			
            
			// These four fields are static, so they are read through the class table. The values
			// are shared by all MapTileManager objects rather than stored per instance.
			Utils.RegisterFunc(L, Utils.CLS_GETTER_IDX, "tileMapWidth", _g_get_tileMapWidth);
            Utils.RegisterFunc(L, Utils.CLS_GETTER_IDX, "tileMapHeight", _g_get_tileMapHeight);
            Utils.RegisterFunc(L, Utils.CLS_GETTER_IDX, "tileInPixelsX", _g_get_tileInPixelsX);
            Utils.RegisterFunc(L, Utils.CLS_GETTER_IDX, "tileInPixelsY", _g_get_tileInPixelsY);
            
			Utils.RegisterFunc(L, Utils.CLS_SETTER_IDX, "tileMapWidth", _s_set_tileMapWidth);
            Utils.RegisterFunc(L, Utils.CLS_SETTER_IDX, "tileMapHeight", _s_set_tileMapHeight);
            Utils.RegisterFunc(L, Utils.CLS_SETTER_IDX, "tileInPixelsX", _s_set_tileInPixelsX);
            Utils.RegisterFunc(L, Utils.CLS_SETTER_IDX, "tileInPixelsY", _s_set_tileInPixelsY);
            
			Utils.EndClassRegister(type, L, translator);
        }

        
		
		
        /// <summary>
        /// Calling the class table makes Lua pass the table itself as the first argument. A stack
        /// height of exactly one therefore means a bare MapTileManager() call with no arguments,
        /// and this wrapper only offers that no-argument form. Any other height skips the if,
        /// reaches the final line and raises the "invalid arguments" error.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            
			try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
				if(LuaAPI.lua_gettop(L) == 1)
				{
					// The new object goes to Lua as userdata through the translator. Returning 1
					// tells Lua that this one pushed value is the call's result.
					ThreeCountries.MapTileManager __cl_gen_ret = new ThreeCountries.MapTileManager();
					translator.Push(L, __cl_gen_ret);
					return 1;
				}
				
			} catch(System.Exception __gen_e) {
				// luaL_error raises a Lua error instead of returning normally. The return keyword
				// is there only because the method has to yield an int; the same pattern ends
				// every catch block below.
				return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
			}
            
            return LuaAPI.luaL_error(L, "invalid arguments to ThreeCountries.MapTileManager constructor!");
        }
        
        
        
        
        
        /// <summary>
        /// Called as obj:DoClick(pos) with a Vector3 in slot 2. If slot 1 does not hold a
        /// MapTileManager, either the cast or the method call throws, and the catch turns that into
        /// a Lua error. Nothing is pushed, so it returns 0.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_DoClick(RealStatePtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    ThreeCountries.MapTileManager __cl_gen_to_be_invoked = (ThreeCountries.MapTileManager)translator.FastGetCSObj(L, 1);
            
            
                // translator.Get reads the Vector3 into a local through an out parameter, and that
                // local is then handed to DoClick.
                UnityEngine.Vector3 _mousePos;translator.Get(L, 2, out _mousePos);
                    
                __cl_gen_to_be_invoked.DoClick( _mousePos );
                
                
                
                return 0;
            } catch (System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }
        
        /// <summary>
        /// Takes only the receiver. Nothing past slot 1 is read, so any extra arguments from Lua
        /// are ignored. The call pushes nothing and returns 0.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_DoCreateAllTile(RealStatePtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    ThreeCountries.MapTileManager __cl_gen_to_be_invoked = (ThreeCountries.MapTileManager)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    __cl_gen_to_be_invoked.DoCreateAllTile(  );
                    
                    
                    
                    return 0;
                }
                
            } catch (System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }
        
        /// <summary>
        /// The GameObject in slot 2 is fetched with GetObject and the expected type, then cast. The
        /// call pushes nothing back to Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_AddMarchShadow(RealStatePtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    ThreeCountries.MapTileManager __cl_gen_to_be_invoked = (ThreeCountries.MapTileManager)translator.FastGetCSObj(L, 1);
            
            
                UnityEngine.GameObject _self = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
                    
                __cl_gen_to_be_invoked.AddMarchShadow( _self );
                
                
                
                return 0;
            } catch (System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }
        
        /// <summary>
        /// Receiver only. It lets Lua run DoUpdate on this manager whenever the script calls
        /// obj:DoUpdate(). No value is returned to Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_DoUpdate(RealStatePtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    ThreeCountries.MapTileManager __cl_gen_to_be_invoked = (ThreeCountries.MapTileManager)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    __cl_gen_to_be_invoked.DoUpdate(  );
                    
                    
                    
                    return 0;
                }
                
            } catch (System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }
        
        /// <summary>
        /// The state argument crosses from Lua as a C# int read from slot 2 with xlua_tointeger,
        /// then is passed on unchanged. Nothing is pushed back.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_DoUpdateAllMask(RealStatePtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    ThreeCountries.MapTileManager __cl_gen_to_be_invoked = (ThreeCountries.MapTileManager)translator.FastGetCSObj(L, 1);
            
            
                int state = LuaAPI.xlua_tointeger(L, 2);
                    
                __cl_gen_to_be_invoked.DoUpdateAllMask( state );
                
                
                
                return 0;
            } catch (System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }
        
        /// <summary>
        /// The bool result is pushed as a Lua boolean, so the script gets true or false. Returning
        /// 1 tells Lua that one result is on the stack.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_DoUpdateMask(RealStatePtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    ThreeCountries.MapTileManager __cl_gen_to_be_invoked = (ThreeCountries.MapTileManager)translator.FastGetCSObj(L, 1);
            
            
                UnityEngine.GameObject _self = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
                    
                    // The result is held in gen_ret so it can be pushed after the call finishes.
                    var gen_ret = __cl_gen_to_be_invoked.DoUpdateMask( _self );
                    LuaAPI.lua_pushboolean(L, gen_ret);
                    
                    
                    return 1;
            } catch (System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }
        
        /// <summary>
        /// Receiver only. Extra Lua arguments are ignored, and the call leaves nothing on the
        /// stack.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_DoShowOrHideMask(RealStatePtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    ThreeCountries.MapTileManager __cl_gen_to_be_invoked = (ThreeCountries.MapTileManager)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    __cl_gen_to_be_invoked.DoShowOrHideMask(  );
                    
                    
                    
                    return 0;
                }
                
            } catch (System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }
        
        /// <summary>
        /// Receiver only, no result for Lua. Any exception from DoResetMaskState reaches the script
        /// as a Lua error through the catch.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_DoResetMaskState(RealStatePtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    ThreeCountries.MapTileManager __cl_gen_to_be_invoked = (ThreeCountries.MapTileManager)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    __cl_gen_to_be_invoked.DoResetMaskState(  );
                    
                    
                    
                    return 0;
                }
                
            } catch (System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }
        
        /// <summary>
        /// Lua gets no value back from this call: nothing is pushed and the callback returns 0. The
        /// name is bound exactly as spelled, GetCamaraView.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_GetCamaraView(RealStatePtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    ThreeCountries.MapTileManager __cl_gen_to_be_invoked = (ThreeCountries.MapTileManager)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    __cl_gen_to_be_invoked.GetCamaraView(  );
                    
                    
                    
                    return 0;
                }
                
            } catch (System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }
        
        /// <summary>
        /// Reads the target as a Vector3 from slot 2 and passes it on. Nothing is returned to Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_DoMoveToPos(RealStatePtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    ThreeCountries.MapTileManager __cl_gen_to_be_invoked = (ThreeCountries.MapTileManager)translator.FastGetCSObj(L, 1);
            
            
                UnityEngine.Vector3 _targetPos;translator.Get(L, 2, out _targetPos);
                    
                __cl_gen_to_be_invoked.DoMoveToPos( _targetPos );
                
                
                
                return 0;
            } catch (System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }
        
        /// <summary>
        /// Takes a Vector3Int from slot 2 and returns DoWorld2Tile's kind of tile position as a
        /// single Lua integer. The result is pushed with xlua_pushinteger, so it must fit a C# int.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_GetMapTileIndexByTilePos(RealStatePtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    ThreeCountries.MapTileManager __cl_gen_to_be_invoked = (ThreeCountries.MapTileManager)translator.FastGetCSObj(L, 1);
            
            
                UnityEngine.Vector3Int _pos;translator.Get(L, 2, out _pos);
                    
                    var gen_ret = __cl_gen_to_be_invoked.GetMapTileIndexByTilePos( _pos );
                    LuaAPI.xlua_pushinteger(L, gen_ret);
                    
                    
                    return 1;
            } catch (System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }
        
        /// <summary>
        /// Receiver only. This binds DoRegister on the manager itself and does not relate to this
        /// wrapper's __Register.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_DoRegister(RealStatePtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    ThreeCountries.MapTileManager __cl_gen_to_be_invoked = (ThreeCountries.MapTileManager)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    __cl_gen_to_be_invoked.DoRegister(  );
                    
                    
                    
                    return 0;
                }
                
            } catch (System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }
        
        /// <summary>
        /// Reads two strings in order, log from slot 2 and sceneName from slot 3. Swapping them in
        /// a Lua call swaps them in C# as well.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_DoOutPutLog(RealStatePtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    ThreeCountries.MapTileManager __cl_gen_to_be_invoked = (ThreeCountries.MapTileManager)translator.FastGetCSObj(L, 1);
            
            
                string log = LuaAPI.lua_tostring(L, 2);
                string sceneName = LuaAPI.lua_tostring(L, 3);
                    
                __cl_gen_to_be_invoked.DoOutPutLog( log, sceneName );
                
                
                
                return 0;
            } catch (System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }
        
        /// <summary>
        /// Passes a Vector3 from slot 2 to DoSetSelectTilePos and returns nothing to Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_DoSetSelectTilePos(RealStatePtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    ThreeCountries.MapTileManager __cl_gen_to_be_invoked = (ThreeCountries.MapTileManager)translator.FastGetCSObj(L, 1);
            
            
                UnityEngine.Vector3 _position;translator.Get(L, 2, out _position);
                    
                __cl_gen_to_be_invoked.DoSetSelectTilePos( _position );
                
                
                
                return 0;
            } catch (System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }
        
        /// <summary>
        /// A static function, so the index comes from slot 1. C# out parameters become extra Lua
        /// return values: tileX is pushed first and tileY second. Lua therefore writes local x, y =
        /// MapTileManager.DoIndex2Tile(i), and returning 2 makes both values visible. Changing the
        /// push order would swap x and y for every Lua caller.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_DoIndex2Tile_xlua_st_(RealStatePtr L)
        {
            try {
                
                
                
                
                    int _index = LuaAPI.xlua_tointeger(L, 1);
                    // These out locals are needed only to receive DoIndex2Tile's results before
                    // they are pushed.
                    int _tileX;
                    int _tileY;
                    
                    ThreeCountries.MapTileManager.DoIndex2Tile( _index, out _tileX, out _tileY );
                    
                    
                        LuaAPI.xlua_pushinteger(L, _tileX);
                    
                        LuaAPI.xlua_pushinteger(L, _tileY);
                        
                    
                    
                    
                    return 2;
                
            } catch (System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }
        
        /// <summary>
        /// A static function taking two integers: tileX from slot 1 and tileY from slot 2, with no
        /// receiver in between. Its single int result goes back as one Lua integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_DoTile2Index_xlua_st_(RealStatePtr L)
        {
            try {
            
            
                int _tileX = LuaAPI.xlua_tointeger(L, 1);
                int _tileY = LuaAPI.xlua_tointeger(L, 2);
                    
                    var gen_ret = ThreeCountries.MapTileManager.DoTile2Index( _tileX, _tileY );
                    LuaAPI.xlua_pushinteger(L, gen_ret);
                        
                    
                    
                    
                    return 1;
                
            } catch (System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }
        
        /// <summary>
        /// Vector3 in, Vector3Int out. The result goes back through the translator's dedicated
        /// Vector3Int push rather than the general Push used for object fields.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_DoWorld2Tile(RealStatePtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    ThreeCountries.MapTileManager __cl_gen_to_be_invoked = (ThreeCountries.MapTileManager)translator.FastGetCSObj(L, 1);
            
            
                UnityEngine.Vector3 _worldPos;translator.Get(L, 2, out _worldPos);
                    
                    var gen_ret = __cl_gen_to_be_invoked.DoWorld2Tile( _worldPos );
                    translator.PushUnityEngineVector3Int(L, gen_ret);
                    
                    
                    return 1;
            } catch (System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }
        
        /// <summary>
        /// Goes the other way: a Vector3Int tile position from slot 2 in, and a Vector3 out through
        /// the dedicated Vector3 push.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_DoTile2World(RealStatePtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    ThreeCountries.MapTileManager __cl_gen_to_be_invoked = (ThreeCountries.MapTileManager)translator.FastGetCSObj(L, 1);
            
            
                UnityEngine.Vector3Int _tilePos;translator.Get(L, 2, out _tilePos);
                    
                    var gen_ret = __cl_gen_to_be_invoked.DoTile2World( _tilePos );
                    translator.PushUnityEngineVector3(L, gen_ret);
                    
                    
                    return 1;
            } catch (System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }
        
        /// <summary>
        /// Takes a Vector3 from slot 2 and returns the Vector3 that DoWorldOffset computes. Lua
        /// receives it as a Vector3 value.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_DoWorldOffset(RealStatePtr L)
        {
            try {
            
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    ThreeCountries.MapTileManager __cl_gen_to_be_invoked = (ThreeCountries.MapTileManager)translator.FastGetCSObj(L, 1);
            
            
                UnityEngine.Vector3 _worldPosition;translator.Get(L, 2, out _worldPosition);
                    
                    var gen_ret = __cl_gen_to_be_invoked.DoWorldOffset( _worldPosition );
                    translator.PushUnityEngineVector3(L, gen_ret);
                    
                    
                    return 1;
            } catch (System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }
        
        
        
        
        
        
        
        
        /// <summary>
        /// Getters push their value inside the try and return 1 after it. A failure leaves through
        /// luaL_error in the catch instead. The logger object goes to Lua through the general Push.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get__logger(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    ThreeCountries.MapTileManager __cl_gen_to_be_invoked = (ThreeCountries.MapTileManager)translator.FastGetCSObj(L, 1);
                translator.Push(L, __cl_gen_to_be_invoked._logger);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// A static getter, so no receiver is needed and no translator lookup is done. The int is
        /// pushed directly as a Lua integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_tileMapWidth(RealStatePtr L)
        {
            try {
                
				    LuaAPI.xlua_pushinteger(L, ThreeCountries.MapTileManager.tileMapWidth);
			} catch(System.Exception __gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
			}
            return 1;
        }
        
        /// <summary>
        /// Same static pattern as tileMapWidth. The value comes from the class, not from any
        /// particular manager.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_tileMapHeight(RealStatePtr L)
        {
            try {
                
				    LuaAPI.xlua_pushinteger(L, ThreeCountries.MapTileManager.tileMapHeight);
			} catch(System.Exception __gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
			}
            return 1;
        }


        /// <summary>
        /// Static integer pushed directly. Every MapTileManager sees the same value.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_tileInPixelsX(RealStatePtr L)
        {
            try {
                
				    LuaAPI.xlua_pushinteger(L, ThreeCountries.MapTileManager.tileInPixelsX);
			} catch(System.Exception __gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
			}
            return 1;
        }

        /// <summary>
        /// Static integer read. It pairs with tileInPixelsX, and both can also be assigned from Lua
        /// through the class-table setters below.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_tileInPixelsY(RealStatePtr L)
        {
            try {
                
				    LuaAPI.xlua_pushinteger(L, ThreeCountries.MapTileManager.tileInPixelsY);
			} catch(System.Exception __gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
			}
            return 1;
        }
        
        /// <summary>
        /// m_showTileMap is a Dictionary&lt;int, MapTile&gt;, as the setter's cast shows. Being a
        /// reference type, it reaches Lua as a reference to the manager's own dictionary, so
        /// changes made through it in Lua alter the manager's map directly.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_m_showTileMap(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    ThreeCountries.MapTileManager __cl_gen_to_be_invoked = (ThreeCountries.MapTileManager)translator.FastGetCSObj(L, 1);
                translator.Push(L, __cl_gen_to_be_invoked.m_showTileMap);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// m_selfs is a List&lt;GameObject&gt;. Lua gets the same list object the manager holds,
        /// not a copy.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_m_selfs(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    ThreeCountries.MapTileManager __cl_gen_to_be_invoked = (ThreeCountries.MapTileManager)translator.FastGetCSObj(L, 1);
                translator.Push(L, __cl_gen_to_be_invoked.m_selfs);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// posMap is a Dictionary&lt;string, Vector3&gt;. Entries added or removed from Lua land in
        /// the manager's own dictionary.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_posMap(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    ThreeCountries.MapTileManager __cl_gen_to_be_invoked = (ThreeCountries.MapTileManager)translator.FastGetCSObj(L, 1);
                translator.Push(L, __cl_gen_to_be_invoked.posMap);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes the manager's Camera reference. The Camera object itself stays in C# and is
        /// shared with Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get__camera(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    ThreeCountries.MapTileManager __cl_gen_to_be_invoked = (ThreeCountries.MapTileManager)translator.FastGetCSObj(L, 1);
                translator.Push(L, __cl_gen_to_be_invoked._camera);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// _tileGrid is a UnityEngine.Grid, pushed by reference like the other scene objects.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get__tileGrid(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    ThreeCountries.MapTileManager __cl_gen_to_be_invoked = (ThreeCountries.MapTileManager)translator.FastGetCSObj(L, 1);
                translator.Push(L, __cl_gen_to_be_invoked._tileGrid);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// _maskGrid is a Tilemap. Lua can call Tilemap members on the object it receives, and
        /// those calls act on the manager's mask tilemap.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get__maskGrid(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    ThreeCountries.MapTileManager __cl_gen_to_be_invoked = (ThreeCountries.MapTileManager)translator.FastGetCSObj(L, 1);
                translator.Push(L, __cl_gen_to_be_invoked._maskGrid);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// _cityGrid is a second Tilemap field, separate from _maskGrid. Each getter returns only
        /// its own field.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get__cityGrid(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    ThreeCountries.MapTileManager __cl_gen_to_be_invoked = (ThreeCountries.MapTileManager)translator.FastGetCSObj(L, 1);
                translator.Push(L, __cl_gen_to_be_invoked._cityGrid);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// _selectKuang is a GameObject reference, exposed under that exact name.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get__selectKuang(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    ThreeCountries.MapTileManager __cl_gen_to_be_invoked = (ThreeCountries.MapTileManager)translator.FastGetCSObj(L, 1);
                translator.Push(L, __cl_gen_to_be_invoked._selectKuang);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// _offset is a Vector3, a struct, so Lua receives a copy. Changing its x, y or z in Lua
        /// does not touch the manager until the value is written back through the _offset setter.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get__offset(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    ThreeCountries.MapTileManager __cl_gen_to_be_invoked = (ThreeCountries.MapTileManager)translator.FastGetCSObj(L, 1);
                // The dedicated Vector3 push is used here rather than Push, matching the way the
                // method callbacks return Vector3 results.
                translator.PushUnityEngineVector3(L, __cl_gen_to_be_invoked._offset);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// testMaskTile is a UnityEngine.Tilemaps.Tile, pushed by reference.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_testMaskTile(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    ThreeCountries.MapTileManager __cl_gen_to_be_invoked = (ThreeCountries.MapTileManager)translator.FastGetCSObj(L, 1);
                translator.Push(L, __cl_gen_to_be_invoked.testMaskTile);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// testMaskTile1 is a second Tile field, read independently of testMaskTile.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_testMaskTile1(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    ThreeCountries.MapTileManager __cl_gen_to_be_invoked = (ThreeCountries.MapTileManager)translator.FastGetCSObj(L, 1);
                translator.Push(L, __cl_gen_to_be_invoked.testMaskTile1);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// Instance setters find the receiver in slot 1 and the new value in slot 2. They push
        /// nothing, so they return 0. The value is fetched with GetObject for the Logger type and
        /// cast before it is stored.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set__logger(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    ThreeCountries.MapTileManager __cl_gen_to_be_invoked = (ThreeCountries.MapTileManager)translator.FastGetCSObj(L, 1);
				__cl_gen_to_be_invoked._logger = (Logger)translator.GetObject(L, 2, typeof(Logger));
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Static setters have no receiver, so the new value is read from slot 1. Assigning it
        /// changes tileMapWidth for the whole class, not for one manager.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_tileMapWidth(RealStatePtr L)
        {
		    try {
                
			    ThreeCountries.MapTileManager.tileMapWidth = LuaAPI.xlua_tointeger(L, 1);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Writes the static tileMapHeight from slot 1. The new value is visible to every manager
        /// and to later static getter reads.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_tileMapHeight(RealStatePtr L)
        {
		    try {
                
			    ThreeCountries.MapTileManager.tileMapHeight = LuaAPI.xlua_tointeger(L, 1);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Static write of tileInPixelsX. The value from Lua is converted to a C# int before it is
        /// stored.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_tileInPixelsX(RealStatePtr L)
        {
		    try {
                
			    ThreeCountries.MapTileManager.tileInPixelsX = LuaAPI.xlua_tointeger(L, 1);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Static write of tileInPixelsY, following the same slot 1 pattern as the other three
        /// static setters.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_tileInPixelsY(RealStatePtr L)
        {
		    try {
                
			    ThreeCountries.MapTileManager.tileInPixelsY = LuaAPI.xlua_tointeger(L, 1);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Replaces the whole dictionary reference rather than merging entries. After the
        /// assignment, this field no longer refers to the dictionary the manager held before.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_m_showTileMap(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    ThreeCountries.MapTileManager __cl_gen_to_be_invoked = (ThreeCountries.MapTileManager)translator.FastGetCSObj(L, 1);
				__cl_gen_to_be_invoked.m_showTileMap = (System.Collections.Generic.Dictionary<int, ThreeCountries.MapTile>)translator.GetObject(L, 2, typeof(System.Collections.Generic.Dictionary<int, ThreeCountries.MapTile>));
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Swaps in a new List&lt;GameObject&gt; as m_selfs. Lua code that still holds the old list
        /// keeps that old list.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_m_selfs(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    ThreeCountries.MapTileManager __cl_gen_to_be_invoked = (ThreeCountries.MapTileManager)translator.FastGetCSObj(L, 1);
				__cl_gen_to_be_invoked.m_selfs = (System.Collections.Generic.List<UnityEngine.GameObject>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<UnityEngine.GameObject>));
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Replaces posMap with the dictionary passed in slot 2. Later reads through the getter
        /// return this new object.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_posMap(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    ThreeCountries.MapTileManager __cl_gen_to_be_invoked = (ThreeCountries.MapTileManager)translator.FastGetCSObj(L, 1);
				__cl_gen_to_be_invoked.posMap = (System.Collections.Generic.Dictionary<string, UnityEngine.Vector3>)translator.GetObject(L, 2, typeof(System.Collections.Generic.Dictionary<string, UnityEngine.Vector3>));
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Points the manager at the Camera given from Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set__camera(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    ThreeCountries.MapTileManager __cl_gen_to_be_invoked = (ThreeCountries.MapTileManager)translator.FastGetCSObj(L, 1);
				__cl_gen_to_be_invoked._camera = (UnityEngine.Camera)translator.GetObject(L, 2, typeof(UnityEngine.Camera));
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assigns the Grid in slot 2 to _tileGrid.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set__tileGrid(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    ThreeCountries.MapTileManager __cl_gen_to_be_invoked = (ThreeCountries.MapTileManager)translator.FastGetCSObj(L, 1);
				__cl_gen_to_be_invoked._tileGrid = (UnityEngine.Grid)translator.GetObject(L, 2, typeof(UnityEngine.Grid));
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assigns a Tilemap to _maskGrid. This setter affects only this field, even though
        /// _cityGrid has the same type.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set__maskGrid(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    ThreeCountries.MapTileManager __cl_gen_to_be_invoked = (ThreeCountries.MapTileManager)translator.FastGetCSObj(L, 1);
				__cl_gen_to_be_invoked._maskGrid = (UnityEngine.Tilemaps.Tilemap)translator.GetObject(L, 2, typeof(UnityEngine.Tilemaps.Tilemap));
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assigns a Tilemap to _cityGrid, independently of _maskGrid.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set__cityGrid(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    ThreeCountries.MapTileManager __cl_gen_to_be_invoked = (ThreeCountries.MapTileManager)translator.FastGetCSObj(L, 1);
				__cl_gen_to_be_invoked._cityGrid = (UnityEngine.Tilemaps.Tilemap)translator.GetObject(L, 2, typeof(UnityEngine.Tilemaps.Tilemap));
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Replaces the _selectKuang GameObject reference.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set__selectKuang(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    ThreeCountries.MapTileManager __cl_gen_to_be_invoked = (ThreeCountries.MapTileManager)translator.FastGetCSObj(L, 1);
				__cl_gen_to_be_invoked._selectKuang = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Because the getter hands Lua a copy, writing obj._offset = v from Lua is how a changed
        /// offset reaches the manager. translator.Get fills a local Vector3 through its out
        /// parameter, and that local is then stored in the field.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set__offset(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    ThreeCountries.MapTileManager __cl_gen_to_be_invoked = (ThreeCountries.MapTileManager)translator.FastGetCSObj(L, 1);
				UnityEngine.Vector3 __cl_gen_value;translator.Get(L, 2, out __cl_gen_value);
				__cl_gen_to_be_invoked._offset = __cl_gen_value;
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assigns the Tile from slot 2 to testMaskTile.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_testMaskTile(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    ThreeCountries.MapTileManager __cl_gen_to_be_invoked = (ThreeCountries.MapTileManager)translator.FastGetCSObj(L, 1);
				__cl_gen_to_be_invoked.testMaskTile = (UnityEngine.Tilemaps.Tile)translator.GetObject(L, 2, typeof(UnityEngine.Tilemaps.Tile));
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Assigns the Tile from slot 2 to testMaskTile1. This is the last of the twelve instance
        /// setters registered in __Register.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_testMaskTile1(RealStatePtr L)
        {
		    try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    ThreeCountries.MapTileManager __cl_gen_to_be_invoked = (ThreeCountries.MapTileManager)translator.FastGetCSObj(L, 1);
				__cl_gen_to_be_invoked.testMaskTile1 = (UnityEngine.Tilemaps.Tile)translator.GetObject(L, 2, typeof(UnityEngine.Tilemaps.Tile));
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 0;
        }
        
		
		
		
		
    }
}
