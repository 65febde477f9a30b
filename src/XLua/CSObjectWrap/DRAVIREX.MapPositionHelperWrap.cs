/*
 * Exposes the static members of DRAVIREX.MapPositionHelper to Lua scripts through xLua. __Register
 * builds a class table with eighteen static functions and getter/setter pairs for TileSize,
 * HalfTileSize and MapSize, and leaves the object side empty. Each callback takes the
 * ObjectTranslator for the calling Lua state from the pool and reads its arguments by stack
 * position. It then calls the matching static member, pushes the result, and returns the number of
 * values it pushed. A C# exception thrown along the way is caught and turned into a Lua error
 * whose message carries the exception text.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;

namespace XLua.CSObjectWrap
{
    public class DRAVIREXMapPositionHelperWrap 
    {
        /// <summary>
        /// Called once per Lua state to install the bindings. The object half is registered before
        /// the class half, and each Begin call must be closed by its matching End call.
        /// </summary>
        public static void __Register(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(DRAVIREX.MapPositionHelper);
			// The four zero counts mean instances get no methods, getters or setters. Every entry
			// below sits on the class table, and Lua reaches the helper only through static calls.
			Utils.BeginObjectRegister(type, L, translator, 0, 0, 0, 0);
			
			
			// The five nulls leave out any custom indexing or method tables for instances, since
			// nothing was registered on the object side.
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

		    // The counts pre-size the class tables and must keep pace with the registrations
		    // below. The 3 and 3 match the three getters and three setters, and 19 is one more
		    // than the eighteen functions registered here. __CreateInstance runs when Lua calls
		    // the class itself.
		    Utils.BeginClassRegister(type, L, __CreateInstance, 19, 3, 3);
			// Each entry maps a Lua-visible name to its callback, and the names are spelled
			// exactly as the C# methods are. A Lua script calls
			// MapPositionHelper.CaulculateTilePos(v) with a dot, not a colon, because no self
			// argument is expected.
			Utils.RegisterFunc(L, Utils.CLS_IDX, "CaulculateTilePos", _m_CaulculateTilePos_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "CaulculateTilePosBias", _m_CaulculateTilePosBias_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "CaulculateTilePosBiasWith", _m_CaulculateTilePosBiasWith_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "ConvertWorldPosToTilePos", _m_ConvertWorldPosToTilePos_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "ScreenPosToWorldPos", _m_ScreenPosToWorldPos_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "WorldPosToScreenPos", _m_WorldPosToScreenPos_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "WorldPosToScreenFix", _m_WorldPosToScreenFix_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "GridToScreen", _m_GridToScreen_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "SelectMapPos", _m_SelectMapPos_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "SelectMapPosHalfUp", _m_SelectMapPosHalfUp_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "LineInRect", _m_LineInRect_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "LineIntersectRect", _m_LineIntersectRect_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "IsValidTile", _m_IsValidTile_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "IsTileInScreen", _m_IsTileInScreen_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "GetScreenTileIDs", _m_GetScreenTileIDs_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "GetScreenTiles", _m_GetScreenTiles_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "GetCurScreenTiles", _m_GetCurScreenTiles_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "GetScreenTilesBy", _m_GetScreenTilesBy_xlua_st_);
            
			
			// The getter table is consulted when Lua reads a field from the class table, so
			// reading MapPositionHelper.TileSize runs _g_get_TileSize.
			Utils.RegisterFunc(L, Utils.CLS_GETTER_IDX, "TileSize", _g_get_TileSize);
            Utils.RegisterFunc(L, Utils.CLS_GETTER_IDX, "HalfTileSize", _g_get_HalfTileSize);
            Utils.RegisterFunc(L, Utils.CLS_GETTER_IDX, "MapSize", _g_get_MapSize);
            
			// The setter table is consulted on assignment, so MapPositionHelper.MapSize = v runs
			// _s_set_MapSize with the new value.
			Utils.RegisterFunc(L, Utils.CLS_SETTER_IDX, "TileSize", _s_set_TileSize);
            Utils.RegisterFunc(L, Utils.CLS_SETTER_IDX, "HalfTileSize", _s_set_HalfTileSize);
            Utils.RegisterFunc(L, Utils.CLS_SETTER_IDX, "MapSize", _s_set_MapSize);
            
			Utils.EndClassRegister(type, L, translator);
        }

        /// <summary>
        /// Constructing the class from Lua always raises a Lua error, because the helper is used
        /// only through its static members.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            
			try {
				return LuaAPI.luaL_error(L, "DRAVIREX.MapPositionHelper does not have a constructor!");
			} catch(System.Exception gen_e) {
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
        }
        
		
        
		
        
        
        
        
        /// <summary>
        /// Reads a Vector2Int from slot 1 and pushes the Vector2 the helper returns. The return of
        /// 1 tells Lua that one value is on the stack.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_CaulculateTilePos_xlua_st_(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
			    UnityEngine.Vector2Int _pos;translator.Get(L, 1, out _pos);
				
                var gen_ret = DRAVIREX.MapPositionHelper.CaulculateTilePos( _pos );
                translator.PushUnityEngineVector2(L, gen_ret);
            
            
            
			    
			
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Takes the same Vector2Int-in, Vector2-out shape as CaulculateTilePos but calls the Bias
        /// variant.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_CaulculateTilePosBias_xlua_st_(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
			    UnityEngine.Vector2Int _pos;translator.Get(L, 1, out _pos);
				
                var gen_ret = DRAVIREX.MapPositionHelper.CaulculateTilePosBias( _pos );
                translator.PushUnityEngineVector2(L, gen_ret);
            
            
            
			    
			
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Takes the grid position as two separate integers in slots 1 and 2 instead of a
        /// Vector2Int, and pushes a Vector2.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_CaulculateTilePosBiasWith_xlua_st_(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
			    // The integers are read by position, so a Lua call passes them as (gx, gy) in that
			    // order.
			    int _gx = LuaAPI.xlua_tointeger(L, 1);
			    int _gy = LuaAPI.xlua_tointeger(L, 2);
				
                var gen_ret = DRAVIREX.MapPositionHelper.CaulculateTilePosBiasWith( _gx, _gy );
                translator.PushUnityEngineVector2(L, gen_ret);
            
            
            
			    
			
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Converts a world Vector2 in slot 1 to a Vector2Int tile position. The second argument
        /// controls whether the helper applies its inside check.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_ConvertWorldPosToTilePos_xlua_st_(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
			    UnityEngine.Vector2 _pos;translator.Get(L, 1, out _pos);
			    // lua_toboolean follows Lua truth rules: nil and false give false, and anything
			    // else, including 0, gives true. Leaving the second argument out therefore passes
			    // false.
			    bool _checkInside = LuaAPI.lua_toboolean(L, 2);
				
                var gen_ret = DRAVIREX.MapPositionHelper.ConvertWorldPosToTilePos( _pos, _checkInside );
                translator.PushUnityEngineVector2Int(L, gen_ret);
            
            
            
			    
			
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Both arguments are Vector2: the screen position in slot 1 and the background position in
        /// slot 2. The result is pushed back as a Vector2.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_ScreenPosToWorldPos_xlua_st_(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
			    UnityEngine.Vector2 _screenPos;translator.Get(L, 1, out _screenPos);
			    UnityEngine.Vector2 _bgPos;translator.Get(L, 2, out _bgPos);
				
                var gen_ret = DRAVIREX.MapPositionHelper.ScreenPosToWorldPos( _screenPos, _bgPos );
                translator.PushUnityEngineVector2(L, gen_ret);
            
            
            
			    
			
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Takes one world Vector2 and pushes a screen Vector2. Unlike WorldPosToScreenFix, it
        /// takes no RectTransform.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_WorldPosToScreenPos_xlua_st_(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
			    UnityEngine.Vector2 _worldPos;translator.Get(L, 1, out _worldPos);
				
                var gen_ret = DRAVIREX.MapPositionHelper.WorldPosToScreenPos( _worldPos );
                translator.PushUnityEngineVector2(L, gen_ret);
            
            
            
			    
			
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Takes the RectTransform first and the world position second. GridToScreen below uses the
        /// opposite order, so Lua callers must not swap the two.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_WorldPosToScreenFix_xlua_st_(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
			    // If GetObject returns an object that is not a RectTransform, the cast throws
			    // InvalidCastException. The catch below reports it to Lua as an error.
			    UnityEngine.RectTransform _bg = (UnityEngine.RectTransform)translator.GetObject(L, 1, typeof(UnityEngine.RectTransform));
			    UnityEngine.Vector2 _worldPos;translator.Get(L, 2, out _worldPos);
				
                var gen_ret = DRAVIREX.MapPositionHelper.WorldPosToScreenFix( _bg, _worldPos );
                translator.PushUnityEngineVector2(L, gen_ret);
            
            
            
			    
			
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Takes the grid Vector2Int in slot 1 and the RectTransform in slot 2, and pushes a screen
        /// Vector2.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GridToScreen_xlua_st_(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
			    UnityEngine.Vector2Int _gridPos;translator.Get(L, 1, out _gridPos);
			    UnityEngine.RectTransform _bg = (UnityEngine.RectTransform)translator.GetObject(L, 2, typeof(UnityEngine.RectTransform));
				
                var gen_ret = DRAVIREX.MapPositionHelper.GridToScreen( _gridPos, _bg );
                translator.PushUnityEngineVector2(L, gen_ret);
            
            
            
			    
			
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Maps a Vector2 position to a Vector2Int tile through the helper's SelectMapPos. The
        /// result is pushed as a Vector2Int.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_SelectMapPos_xlua_st_(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
			    UnityEngine.Vector2 _pos;translator.Get(L, 1, out _pos);
				
                var gen_ret = DRAVIREX.MapPositionHelper.SelectMapPos( _pos );
                translator.PushUnityEngineVector2Int(L, gen_ret);
            
            
            
			    
			
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Has the same signature as SelectMapPos but calls the HalfUp variant. Both take one
        /// Vector2 and push one Vector2Int.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_SelectMapPosHalfUp_xlua_st_(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
			    UnityEngine.Vector2 _pos;translator.Get(L, 1, out _pos);
				
                var gen_ret = DRAVIREX.MapPositionHelper.SelectMapPosHalfUp( _pos );
                translator.PushUnityEngineVector2Int(L, gen_ret);
            
            
            
			    
			
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Reads two Vector2 endpoints and a Rect from slots 1 to 3, and pushes the helper's
        /// boolean as a Lua boolean.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_LineInRect_xlua_st_(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
			    UnityEngine.Vector2 _P1;translator.Get(L, 1, out _P1);
			    UnityEngine.Vector2 _P2;translator.Get(L, 2, out _P2);
			    UnityEngine.Rect _rect;translator.Get(L, 3, out _rect);
				
                var gen_ret = DRAVIREX.MapPositionHelper.LineInRect( _P1, _P2, _rect );
                LuaAPI.lua_pushboolean(L, gen_ret);
            
            
            
			    
			
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Has the same three arguments as LineInRect, in the same order, but calls
        /// LineIntersectRect.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_LineIntersectRect_xlua_st_(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
			    UnityEngine.Vector2 _P1;translator.Get(L, 1, out _P1);
			    UnityEngine.Vector2 _P2;translator.Get(L, 2, out _P2);
			    UnityEngine.Rect _rect;translator.Get(L, 3, out _rect);
				
                var gen_ret = DRAVIREX.MapPositionHelper.LineIntersectRect( _P1, _P2, _rect );
                LuaAPI.lua_pushboolean(L, gen_ret);
            
            
            
			    
			
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// No translator is fetched here, because only plain integers are read and only a boolean
        /// is pushed, and neither needs conversion.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_IsValidTile_xlua_st_(RealStatePtr L)
        {
            try {
            
            
            
			    int _gx = LuaAPI.xlua_tointeger(L, 1);
			    int _gy = LuaAPI.xlua_tointeger(L, 2);
				
                var gen_ret = DRAVIREX.MapPositionHelper.IsValidTile( _gx, _gy );
                LuaAPI.lua_pushboolean(L, gen_ret);
            
            
            
			    
			
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Reads the tile coordinates and an integer offset, all as plain integers in slots 1 to 3,
        /// and pushes a boolean.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_IsTileInScreen_xlua_st_(RealStatePtr L)
        {
            try {
            
            
            
			    int _gx = LuaAPI.xlua_tointeger(L, 1);
			    int _gy = LuaAPI.xlua_tointeger(L, 2);
			    int _offset = LuaAPI.xlua_tointeger(L, 3);
				
                var gen_ret = DRAVIREX.MapPositionHelper.IsTileInScreen( _gx, _gy, _offset );
                LuaAPI.lua_pushboolean(L, gen_ret);
            
            
            
			    
			
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Two C# overloads share this one Lua name, and the choice between them is made from the
        /// exact argument count and the types on the stack.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetScreenTileIDs_xlua_st_(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // lua_gettop gives the number of arguments. Because the checks below compare it
                // exactly, a call with an extra trailing argument matches neither overload.
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                // A call such as GetScreenTileIDs(2) has one number, so it takes the offset-only
                // overload. A string or table in slot 1 fails this test.
                if(gen_param_count == 1&& LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 1))
                {
                    int _offset = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = DRAVIREX.MapPositionHelper.GetScreenTileIDs( _offset );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    // The return happens inside the try, so a successful call never reaches the
                    // invalid-arguments error at the end.
                    return 1;
                }
                // A call such as GetScreenTileIDs(pos, 2) matches here when slot 1 can be assigned
                // to a Vector2Int and slot 2 is a number.
                if(gen_param_count == 2&& translator.Assignable<UnityEngine.Vector2Int>(L, 1)&& LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 2))
                {
                    UnityEngine.Vector2Int _mapPos;translator.Get(L, 1, out _mapPos);
                    int _offset = LuaAPI.xlua_tointeger(L, 2);
                    
                        var gen_ret = DRAVIREX.MapPositionHelper.GetScreenTileIDs( _mapPos, _offset );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached when neither branch matched, for example with no arguments or a non-number
            // offset. The Lua error names the method.
            return LuaAPI.luaL_error(L, "invalid arguments to DRAVIREX.MapPositionHelper.GetScreenTileIDs!");
        }
        
        /// <summary>
        /// Uses the same two-overload dispatch as GetScreenTileIDs, either an offset alone or a
        /// Vector2Int plus an offset, but calls GetScreenTiles.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetScreenTiles_xlua_st_(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // The argument count decides the overload the same way as above: exactly 1 or
                // exactly 2 arguments, and any other count falls through to the error at the end.
                int gen_param_count = LuaAPI.lua_gettop(L);
            
                if(gen_param_count == 1&& LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 1))
                {
                    int _offset = LuaAPI.xlua_tointeger(L, 1);
                    
                        var gen_ret = DRAVIREX.MapPositionHelper.GetScreenTiles( _offset );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                if(gen_param_count == 2&& translator.Assignable<UnityEngine.Vector2Int>(L, 1)&& LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 2))
                {
                    UnityEngine.Vector2Int _mapPos;translator.Get(L, 1, out _mapPos);
                    int _offset = LuaAPI.xlua_tointeger(L, 2);
                    
                        var gen_ret = DRAVIREX.MapPositionHelper.GetScreenTiles( _mapPos, _offset );
                        translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
                }
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to DRAVIREX.MapPositionHelper.GetScreenTiles!");
        }
        
        /// <summary>
        /// Reads no arguments, so any values a Lua caller passes are left on the stack unread. It
        /// pushes whatever GetCurScreenTiles returns through the translator's generic Push.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetCurScreenTiles_xlua_st_(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
                
                    var gen_ret = DRAVIREX.MapPositionHelper.GetCurScreenTiles(  );
                    translator.Push(L, gen_ret);
                
                
                
                
                return 1;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Takes an integer offset and a Lua function. The function is wrapped as a Func&lt;int,
        /// int, bool&gt;, so any call the helper makes to it runs that Lua function with two
        /// integers and uses its result as a boolean.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetScreenTilesBy_xlua_st_(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            
            
			    int _offset = LuaAPI.xlua_tointeger(L, 1);
			    // The delegate is built from the value in slot 2 and is handed straight to the
			    // helper. Failures during conversion land in the catch below.
			    System.Func<int, int, bool> _validCheck = translator.GetDelegate<System.Func<int, int, bool>>(L, 2);
				
                var gen_ret = DRAVIREX.MapPositionHelper.GetScreenTilesBy( _offset, _validCheck );
                // Push is the translator's generic path, because the return type has no dedicated
                // push method here.
                translator.Push(L, gen_ret);
            
            
            
			    
			
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        
        /// <summary>
        /// Pushes the current static TileSize as a Vector2. Reads see the value as it is at that
        /// moment, including changes made through the setter below.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_TileSize(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
			
                translator.PushUnityEngineVector2(L, DRAVIREX.MapPositionHelper.TileSize);
            
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes HalfTileSize as a Vector2. It is read from its own static member and not computed
        /// from TileSize in this wrapper.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_HalfTileSize(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
			
                translator.PushUnityEngineVector2(L, DRAVIREX.MapPositionHelper.HalfTileSize);
            
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// MapSize is a Vector2Int, not a Vector2 like the two tile sizes, so it uses the
        /// Vector2Int push.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_MapSize(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
			
                translator.PushUnityEngineVector2Int(L, DRAVIREX.MapPositionHelper.MapSize);
            
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// The new value is read from slot 1, and the return of 0 means nothing is pushed back. The
        /// assignment touches only TileSize and leaves HalfTileSize as it was.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_TileSize(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			    UnityEngine.Vector2 gen_value;translator.Get(L, 1, out gen_value);
				DRAVIREX.MapPositionHelper.TileSize = gen_value;
            
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Writes HalfTileSize alone. A script that changes TileSize and wants the half size to
        /// follow must assign this as well.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_HalfTileSize(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			    UnityEngine.Vector2 gen_value;translator.Get(L, 1, out gen_value);
				DRAVIREX.MapPositionHelper.HalfTileSize = gen_value;
            
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Reads a Vector2Int from slot 1 and stores it as the static MapSize, which later calls
        /// into the helper will then see.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_MapSize(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			    UnityEngine.Vector2Int gen_value;translator.Get(L, 1, out gen_value);
				DRAVIREX.MapPositionHelper.MapSize = gen_value;
            
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		
		
		
		
    }
}
