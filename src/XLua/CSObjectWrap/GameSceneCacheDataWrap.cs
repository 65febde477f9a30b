/*
 * Exposes the static members of GameScene.CacheData to Lua scripts through xLua. __Register builds
 * an empty per-object metatable and fills the class table with a constructor and 43 static
 * functions. Each callback reads its arguments from Lua stack slots starting at 1 and converts
 * them to C# types, using the translator for objects, enums and structs. It then forwards them to
 * the CacheData method of the same name, pushes any results back and returns how many values Lua
 * receives. A C# exception in any callback is caught and raised as a Lua error carrying the
 * exception text.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;

namespace XLua.CSObjectWrap
{
    /// <summary>
    /// Holds only static callbacks and is never instantiated. The functions become reachable from
    /// Lua only after __Register has run against a given Lua state.
    /// </summary>
    public class GameSceneCacheDataWrap
    {
        /// <summary>
        /// Called once per Lua state. The translator found for L handles every object, enum and
        /// struct conversion between C# and Lua for that state.
        /// </summary>
        public static void __Register(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(GameScene.CacheData);
            // CacheData exposes nothing per instance, so the object half is opened with zero
            // method, getter, setter and meta counts. It is closed again with no extra callbacks.
            Utils.BeginObjectRegister(type, L, translator, 0, 0, 0, 0, -1);

            Utils.EndObjectRegister(type, L, translator, null, null,
                null, null, null);
            // __CreateInstance becomes the constructor used when Lua calls the class table. The
            // two zero counts mean no static fields or properties of CacheData are registered;
            // only the functions below are visible.
            Utils.BeginClassRegister(type, L, __CreateInstance, 44, 0, 0);
            // Every name is bound in the class table (CLS_IDX), so Lua calls these as
            // CacheData.Name(...) with the first argument in slot 1. A colon call would put the
            // class table in slot 1 and shift every argument by one.
            Utils.RegisterFunc(L, Utils.CLS_IDX, "SetTileColor", _m_SetTileColor_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "SetUnitState", _m_SetUnitState_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "SetArmyFlag", _m_SetArmyFlag_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "SetUnitPath", _m_SetUnitPath_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "RemovePath", _m_RemovePath_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "GetTileColor", _m_GetTileColor_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "SetTileColorTo", _m_SetTileColorTo_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "GetUnitState", _m_GetUnitState_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "SetUnitStateTo", _m_SetUnitStateTo_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "GetArmyType", _m_GetArmyType_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "SetArmyTypeTo", _m_SetArmyTypeTo_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "SetHeadIconSprite", _m_SetHeadIconSprite_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "SetHead", _m_SetHead_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "SetArmyName", _m_SetArmyName_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "SetArmyTypeSprite", _m_SetArmyTypeSprite_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "SetArmyType", _m_SetArmyType_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "SetArmyStateSprite", _m_SetArmyStateSprite_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "SetArmyState", _m_SetArmyState_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "SetBuildingIconSprite", _m_SetBuildingIconSprite_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "SetBuildingIcon", _m_SetBuildingIcon_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "SetOtherShowText", _m_SetOtherShowText_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "GetOtherShowText", _m_GetOtherShowText_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "SetFengHuoTaiLevel", _m_SetFengHuoTaiLevel_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "GetFengHuoTaiLevel", _m_GetFengHuoTaiLevel_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "Reset", _m_Reset_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "SetFlowHudSkin", _m_SetFlowHudSkin_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "ShowFlowHudSkin", _m_ShowFlowHudSkin_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "SetCityStateType", _m_SetCityStateType_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "ShowCityStateType", _m_ShowCityStateType_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "SetNpcCityType", _m_SetNpcCityType_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "ShowNpcCityType", _m_ShowNpcCityType_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "SetBuildingStateTypeName", _m_SetBuildingStateTypeName_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "ShowBuildingState", _m_ShowBuildingState_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "SetTitleType", _m_SetTitleType_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "ShowTitleType", _m_ShowTitleType_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "SetNpcModel", _m_SetNpcModel_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "GetNpcModel", _m_GetNpcModel_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "SetPlayerModel", _m_SetPlayerModel_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "GetPlayerModel", _m_GetPlayerModel_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "SetAdvBuildModel", _m_SetAdvBuildModel_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "GetAdvBuild", _m_GetAdvBuild_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "GetResAddr", _m_GetResAddr_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "GetNpcCityType", _m_GetNpcCityType_xlua_st_);


            // Pairs with BeginClassRegister above, and all the RegisterFunc calls sit between the
            // two.
            Utils.EndClassRegister(type, L, translator);
        }

        /// <summary>
        /// Constructor callback. When Lua calls the class table, the table itself is the first
        /// value on the stack.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // A top of 1 therefore means the Lua call passed no arguments, which is the only
                // shape handled by the parameterless constructor.
                if (LuaAPI.lua_gettop(L) == 1)
                {
                    GameScene.CacheData gen_ret = new GameScene.CacheData();
                    // The new object is pushed to Lua through the translator, and returning 1
                    // hands that single value to the caller.
                    translator.Push(L, gen_ret);
                    return 1;
                }
            }
            catch (System.Exception gen_e)
            {
                // Exceptions thrown by the constructor become a Lua error whose message is "c#
                // exception:" followed by the exception's string form.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }

            // Reached for any other argument count. For example, CacheData(5) leaves two values on
            // the stack and ends here with an error instead of a new object.
            return LuaAPI.luaL_error(L, "invalid arguments to GameScene.CacheData constructor!");
        }

        /// <summary>
        /// Static setter taking a byte key in slot 1 and a Sprite in slot 2. It returns no values
        /// to Lua.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetTileColor_xlua_st_(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // xlua_tointeger yields an int, and the byte cast keeps only its low 8 bits in
                // C#'s default unchecked context. A Lua 300 arrives as key 44 and -1 as 255, so
                // distinct Lua numbers can reach CacheData as the same key.
                byte _Key = (byte) LuaAPI.xlua_tointeger(L, 1);
                // The translator converts slot 2 to a Sprite. An object of another type makes the
                // cast throw, and the catch below reports that as a Lua error.
                UnityEngine.Sprite _value = (UnityEngine.Sprite) translator.GetObject(L, 2, typeof(UnityEngine.Sprite));

                GameScene.CacheData.SetTileColor(_Key, _value);


                // Returning 0 tells Lua that the call yields no results.
                return 0;
            }
            catch (System.Exception gen_e)
            {
                // luaL_error raises the Lua error. Its int result is returned only to satisfy the
                // callback signature, and every wrapper below uses the same pattern.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        /// <summary>
        /// Same shape as SetTileColor: a byte key narrowed from slot 1 and a Sprite from slot 2.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetUnitState_xlua_st_(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // GetUnitState and SetUnitStateTo narrow their key in the same way, so the same
                // Lua number reaches CacheData as the same byte on every side of this group.
                byte _Key = (byte) LuaAPI.xlua_tointeger(L, 1);
                UnityEngine.Sprite _value = (UnityEngine.Sprite) translator.GetObject(L, 2, typeof(UnityEngine.Sprite));

                GameScene.CacheData.SetUnitState(_Key, _value);


                return 0;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        /// <summary>
        /// Same byte-key and Sprite shape as the two setters above. With the byte narrowing, 256
        /// and 0 arrive as one key.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetArmyFlag_xlua_st_(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                byte _Key = (byte) LuaAPI.xlua_tointeger(L, 1);
                UnityEngine.Sprite _value = (UnityEngine.Sprite) translator.GetObject(L, 2, typeof(UnityEngine.Sprite));

                GameScene.CacheData.SetArmyFlag(_Key, _value);


                return 0;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        /// <summary>
        /// Takes a 64-bit key and an array of grid points.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetUnitPath_xlua_st_(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // lua_toint64 reads the key as a full 64-bit integer with no narrowing. This
                // matches RemovePath, so both calls see the same key for the same Lua value.
                long _Key = LuaAPI.lua_toint64(L, 1);
                // The translator converts slot 2 to a Vector2Int[] before it is handed over.
                UnityEngine.Vector2Int[] _value =
                    (UnityEngine.Vector2Int[]) translator.GetObject(L, 2, typeof(UnityEngine.Vector2Int[]));

                GameScene.CacheData.SetUnitPath(_Key, _value);


                return 0;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        /// <summary>
        /// Needs no translator lookup, because its only argument is a primitive read straight off
        /// the stack.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RemovePath_xlua_st_(RealStatePtr L)
        {
            try
            {
                long _key = LuaAPI.lua_toint64(L, 1);

                GameScene.CacheData.RemovePath(_key);


                return 0;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        /// <summary>
        /// Getter paired with SetTileColor. It returns one Sprite value to Lua.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetTileColor_xlua_st_(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);

                {
                    // The inner braces only scope the locals. The byte narrowing matches
                    // SetTileColor, so GetTileColor(300) and SetTileColor(44, ...) use the same
                    // key.
                    byte type = (byte) LuaAPI.xlua_tointeger(L, 1);

                    UnityEngine.Sprite gen_ret = GameScene.CacheData.GetTileColor(type);
                    // Push turns the returned Sprite into a Lua value, and the return of 1 makes
                    // it the call's single result.
                    translator.Push(L, gen_ret);
                    return 1;
                }
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        /// <summary>
        /// The argument order is reversed from the setters: the target SpriteRenderer is in slot 1
        /// and the byte key in slot 2.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetTileColorTo_xlua_st_(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UnityEngine.SpriteRenderer tileImage =
                    (UnityEngine.SpriteRenderer) translator.GetObject(L, 1, typeof(UnityEngine.SpriteRenderer));
                // The key is narrowed to a byte exactly as in SetTileColor and GetTileColor.
                byte type = (byte) LuaAPI.xlua_tointeger(L, 2);

                bool gen_ret = GameScene.CacheData.SetTileColorTo(tileImage, type);
                // The bool from CacheData is pushed as a Lua boolean and is the call's only
                // result.
                LuaAPI.lua_pushboolean(L, gen_ret);


                return 1;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        /// <summary>
        /// Getter paired with SetUnitState, using the same byte narrowing of slot 1.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetUnitState_xlua_st_(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);

                {
                    byte type = (byte) LuaAPI.xlua_tointeger(L, 1);

                    UnityEngine.Sprite gen_ret = GameScene.CacheData.GetUnitState(type);
                    translator.Push(L, gen_ret);
                    return 1;
                }
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        /// <summary>
        /// Like SetTileColorTo, but the target in slot 1 is a UI Image rather than a
        /// SpriteRenderer. The byte key is in slot 2.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetUnitStateTo_xlua_st_(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UnityEngine.UI.Image unitImage =
                    (UnityEngine.UI.Image) translator.GetObject(L, 1, typeof(UnityEngine.UI.Image));
                byte type = (byte) LuaAPI.xlua_tointeger(L, 2);

                bool gen_ret = GameScene.CacheData.SetUnitStateTo(unitImage, type);
                // Lua receives the boolean that CacheData returns.
                LuaAPI.lua_pushboolean(L, gen_ret);


                return 1;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        /// <summary>
        /// Reads a byte type from slot 1 and returns the Sprite from CacheData.GetArmyType.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetArmyType_xlua_st_(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);

                {
                    // Narrowed to a byte. SetArmyTypeSprite and SetArmyType pass their type as a
                    // full int, so the two agree only for 0 to 255; a Lua 256 is 256 there but 0
                    // here.
                    byte type = (byte) LuaAPI.xlua_tointeger(L, 1);

                    UnityEngine.Sprite gen_ret = GameScene.CacheData.GetArmyType(type);
                    translator.Push(L, gen_ret);
                    return 1;
                }
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        /// <summary>
        /// Takes the target Image in slot 1 and a byte type in slot 2, and returns one boolean.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetArmyTypeTo_xlua_st_(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UnityEngine.UI.Image armyImage =
                    (UnityEngine.UI.Image) translator.GetObject(L, 1, typeof(UnityEngine.UI.Image));
                byte type = (byte) LuaAPI.xlua_tointeger(L, 2);

                bool gen_ret = GameScene.CacheData.SetArmyTypeTo(armyImage, type);
                LuaAPI.lua_pushboolean(L, gen_ret);


                return 1;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        /// <summary>
        /// Unlike the byte-keyed sprite setters, it takes a full int id and a sprite name string
        /// rather than a Sprite object.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetHeadIconSprite_xlua_st_(RealStatePtr L)
        {
            try
            {
                int id = LuaAPI.xlua_tointeger(L, 1);
                // lua_tostring also accepts a Lua number and yields its text form.
                string name = LuaAPI.lua_tostring(L, 2);

                GameScene.CacheData.SetHeadIconSprite(id, name);


                return 0;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        /// <summary>
        /// Takes the target Image in slot 1 and an int head value in slot 2, keeping the full int
        /// range.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetHead_xlua_st_(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UnityEngine.UI.Image unitImage =
                    (UnityEngine.UI.Image) translator.GetObject(L, 1, typeof(UnityEngine.UI.Image));
                int head = LuaAPI.xlua_tointeger(L, 2);

                GameScene.CacheData.SetHead(unitImage, head);


                return 0;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        /// <summary>
        /// Takes an unsigned 64-bit id, a name and an int, in that order.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetArmyName_xlua_st_(RealStatePtr L)
        {
            try
            {
                // lua_touint64 reads slot 1 as unsigned 64 bits, so ids above the signed long
                // range keep their value.
                ulong armyUID = LuaAPI.lua_touint64(L, 1);
                string armyName = LuaAPI.lua_tostring(L, 2);
                int stateType = LuaAPI.xlua_tointeger(L, 3);

                GameScene.CacheData.SetArmyName(armyUID, armyName, stateType);


                return 0;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        /// <summary>
        /// Stores a sprite name under an int type. GetArmyType and SetArmyTypeTo narrow their type
        /// to a byte instead.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetArmyTypeSprite_xlua_st_(RealStatePtr L)
        {
            try
            {
                int type = LuaAPI.xlua_tointeger(L, 1);
                string name = LuaAPI.lua_tostring(L, 2);

                GameScene.CacheData.SetArmyTypeSprite(type, name);


                return 0;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        /// <summary>
        /// Takes the target Image and a full int type.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetArmyType_xlua_st_(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UnityEngine.UI.Image armyImage =
                    (UnityEngine.UI.Image) translator.GetObject(L, 1, typeof(UnityEngine.UI.Image));
                int type = LuaAPI.xlua_tointeger(L, 2);

                GameScene.CacheData.SetArmyType(armyImage, type);


                return 0;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        /// <summary>
        /// Takes an int type in slot 1 and a sprite name in slot 2, the same shape as
        /// SetArmyTypeSprite.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetArmyStateSprite_xlua_st_(RealStatePtr L)
        {
            try
            {
                int type = LuaAPI.xlua_tointeger(L, 1);
                string name = LuaAPI.lua_tostring(L, 2);

                GameScene.CacheData.SetArmyStateSprite(type, name);


                return 0;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        /// <summary>
        /// Takes the target Image and an int type, the same shape as SetArmyType.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetArmyState_xlua_st_(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UnityEngine.UI.Image armyImage =
                    (UnityEngine.UI.Image) translator.GetObject(L, 1, typeof(UnityEngine.UI.Image));
                int type = LuaAPI.xlua_tointeger(L, 2);

                GameScene.CacheData.SetArmyState(armyImage, type);


                return 0;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        /// <summary>
        /// Both this and SetBuildingIcon keep the key as a full int, so they agree on every key
        /// value.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetBuildingIconSprite_xlua_st_(RealStatePtr L)
        {
            try
            {
                int key = LuaAPI.xlua_tointeger(L, 1);
                string spriteName = LuaAPI.lua_tostring(L, 2);

                GameScene.CacheData.SetBuildingIconSprite(key, spriteName);


                return 0;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        /// <summary>
        /// The target Image is in slot 1 and the int key in slot 2.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetBuildingIcon_xlua_st_(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UnityEngine.UI.Image buildImage =
                    (UnityEngine.UI.Image) translator.GetObject(L, 1, typeof(UnityEngine.UI.Image));
                int key = LuaAPI.xlua_tointeger(L, 2);

                GameScene.CacheData.SetBuildingIcon(buildImage, key);


                return 0;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        /// <summary>
        /// Passes two strings read from slots 1 and 2.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetOtherShowText_xlua_st_(RealStatePtr L)
        {
            try
            {
                string text1 = LuaAPI.lua_tostring(L, 1);
                string text2 = LuaAPI.lua_tostring(L, 2);

                GameScene.CacheData.SetOtherShowText(text1, text2);


                return 0;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        /// <summary>
        /// Needs no translator, because both its argument and its result are strings moved by the
        /// Lua API directly.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetOtherShowText_xlua_st_(RealStatePtr L)
        {
            try
            {
                {
                    string text1 = LuaAPI.lua_tostring(L, 1);

                    string gen_ret = GameScene.CacheData.GetOtherShowText(text1);
                    // The string from CacheData is pushed as the single return value.
                    LuaAPI.lua_pushstring(L, gen_ret);

                    return 1;
                }
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        /// <summary>
        /// Passes one int level.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetFengHuoTaiLevel_xlua_st_(RealStatePtr L)
        {
            try
            {
                int level = LuaAPI.xlua_tointeger(L, 1);

                GameScene.CacheData.SetFengHuoTaiLevel(level);


                return 0;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        /// <summary>
        /// Reads no arguments, so anything passed from Lua is ignored. It returns one integer.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetFengHuoTaiLevel_xlua_st_(RealStatePtr L)
        {
            try
            {
                {
                    int gen_ret = GameScene.CacheData.GetFengHuoTaiLevel();
                    LuaAPI.xlua_pushinteger(L, gen_ret);

                    return 1;
                }
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        /// <summary>
        /// Reads no arguments and returns nothing; any values passed from Lua are ignored.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Reset_xlua_st_(RealStatePtr L)
        {
            try
            {
                GameScene.CacheData.Reset();


                return 0;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        /// <summary>
        /// Takes a PlayerGuildStatus, a string and a Color, in that order.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetFlowHudSkin_xlua_st_(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GameScene.PlayerGuildStatus otherStateType;
                // translator.Get fills the enum from slot 1 using the translator's enum conversion
                // instead of a plain integer read.
                translator.Get(L, 1, out otherStateType);
                string Unit_FlowHud = LuaAPI.lua_tostring(L, 2);
                UnityEngine.Color groupColor;
                // The Color struct is read from slot 3 by the translator into a local value.
                translator.Get(L, 3, out groupColor);

                GameScene.CacheData.SetFlowHudSkin(otherStateType, Unit_FlowHud, groupColor);


                return 0;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        /// <summary>
        /// Takes a byte key, then an Image and a Graphic as targets.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowFlowHudSkin_xlua_st_(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                byte key = (byte) LuaAPI.xlua_tointeger(L, 1);
                UnityEngine.UI.Image groupColor =
                    (UnityEngine.UI.Image) translator.GetObject(L, 2, typeof(UnityEngine.UI.Image));
                // In Unity UI an Image is itself a Graphic, so the same kind of component can fill
                // both slot 2 and slot 3.
                UnityEngine.UI.Graphic groupColorFrame =
                    (UnityEngine.UI.Graphic) translator.GetObject(L, 3, typeof(UnityEngine.UI.Graphic));

                GameScene.CacheData.ShowFlowHudSkin(key, groupColor, groupColorFrame);


                return 0;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        /// <summary>
        /// Takes a CityStateType, two strings and a Color, in that order.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetCityStateType_xlua_st_(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GameScene.CityStateType type;
                // The enum comes through translator.Get. The three values after it are read by
                // position, so their order matters.
                translator.Get(L, 1, out type);
                string arg2 = LuaAPI.lua_tostring(L, 2);
                string arg3 = LuaAPI.lua_tostring(L, 3);
                UnityEngine.Color arg4;
                translator.Get(L, 4, out arg4);

                GameScene.CacheData.SetCityStateType(type, arg2, arg3, arg4);


                return 0;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        /// <summary>
        /// Takes a byte key, an Image, a TextMeshProUGUI and an int in slots 1 to 4.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowCityStateType_xlua_st_(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // The key is narrowed to a byte here, while SetCityStateType takes a CityStateType
                // enum.
                byte key = (byte) LuaAPI.xlua_tointeger(L, 1);
                UnityEngine.UI.Image cityImage =
                    (UnityEngine.UI.Image) translator.GetObject(L, 2, typeof(UnityEngine.UI.Image));
                TMPro.TextMeshProUGUI cityText =
                    (TMPro.TextMeshProUGUI) translator.GetObject(L, 3, typeof(TMPro.TextMeshProUGUI));
                int showBuildType = LuaAPI.xlua_tointeger(L, 4);

                GameScene.CacheData.ShowCityStateType(key, cityImage, cityText, showBuildType);


                return 0;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        /// <summary>
        /// Stores a sprite name under a level narrowed to a byte.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetNpcCityType_xlua_st_(RealStatePtr L)
        {
            try
            {
                // With byte narrowing, a Lua level of 260 arrives as 4.
                byte level = (byte) LuaAPI.xlua_tointeger(L, 1);
                string spriteName = LuaAPI.lua_tostring(L, 2);

                GameScene.CacheData.SetNpcCityType(level, spriteName);


                return 0;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        /// <summary>
        /// Takes a byte level and a target Image.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowNpcCityType_xlua_st_(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Narrowed the same way as SetNpcCityType, so both see the same byte for the same
                // Lua number.
                byte level = (byte) LuaAPI.xlua_tointeger(L, 1);
                UnityEngine.UI.Image cityImage =
                    (UnityEngine.UI.Image) translator.GetObject(L, 2, typeof(UnityEngine.UI.Image));

                GameScene.CacheData.ShowNpcCityType(level, cityImage);


                return 0;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        /// <summary>
        /// Takes a BuildingStateType read by the translator and a message string.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetBuildingStateTypeName_xlua_st_(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GameScene.BuildingStateType key;
                translator.Get(L, 1, out key);
                string message = LuaAPI.lua_tostring(L, 2);

                GameScene.CacheData.SetBuildingStateTypeName(key, message);


                return 0;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        /// <summary>
        /// The key here is a byte read from slot 1, and the target is a TextMeshProUGUI in slot 2.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowBuildingState_xlua_st_(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                byte key = (byte) LuaAPI.xlua_tointeger(L, 1);
                TMPro.TextMeshProUGUI stateText =
                    (TMPro.TextMeshProUGUI) translator.GetObject(L, 2, typeof(TMPro.TextMeshProUGUI));

                GameScene.CacheData.ShowBuildingState(key, stateText);


                return 0;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        /// <summary>
        /// Takes a TitleType enum and two strings.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetTitleType_xlua_st_(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                GameScene.TitleType type;
                translator.Get(L, 1, out type);
                string arg2 = LuaAPI.lua_tostring(L, 2);
                string arg3 = LuaAPI.lua_tostring(L, 3);

                GameScene.CacheData.SetTitleType(type, arg2, arg3);


                return 0;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        /// <summary>
        /// Takes a byte key, then an Image and a TextMeshProUGUI as targets.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowTitleType_xlua_st_(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                byte key = (byte) LuaAPI.xlua_tointeger(L, 1);
                UnityEngine.UI.Image titleImage =
                    (UnityEngine.UI.Image) translator.GetObject(L, 2, typeof(UnityEngine.UI.Image));
                TMPro.TextMeshProUGUI titleText =
                    (TMPro.TextMeshProUGUI) translator.GetObject(L, 3, typeof(TMPro.TextMeshProUGUI));

                GameScene.CacheData.ShowTitleType(key, titleImage, titleText);


                return 0;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        /// <summary>
        /// Takes an int key, a resource path and a skin name.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetNpcModel_xlua_st_(RealStatePtr L)
        {
            try
            {
                int key = LuaAPI.xlua_tointeger(L, 1);
                string resPath = LuaAPI.lua_tostring(L, 2);
                string skinName = LuaAPI.lua_tostring(L, 3);

                GameScene.CacheData.SetNpcModel(key, resPath, skinName);


                return 0;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        /// <summary>
        /// Returns two values to Lua: a success flag and the Model found for the key.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetNpcModel_xlua_st_(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);

                {
                    int key = LuaAPI.xlua_tointeger(L, 1);

                    GameScene.CacheData.Model value;
                    // The out parameter receives the Model. CacheData's bool result is kept
                    // separately so that both can be sent back.
                    bool gen_ret = GameScene.CacheData.GetNpcModel(key, out value);
                    // The push order fixes the Lua results as ok, model: the boolean comes first
                    // and the Model second.
                    LuaAPI.lua_pushboolean(L, gen_ret);
                    translator.Push(L, value);

                    // Returning 2 makes both pushed values visible, so Lua writes local ok, model
                    // = CacheData.GetNpcModel(key).
                    return 2;
                }
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        /// <summary>
        /// Same argument shape as SetNpcModel: an int key, a resource path and a skin name.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetPlayerModel_xlua_st_(RealStatePtr L)
        {
            try
            {
                int key = LuaAPI.xlua_tointeger(L, 1);
                string resPath = LuaAPI.lua_tostring(L, 2);
                string skinName = LuaAPI.lua_tostring(L, 3);

                GameScene.CacheData.SetPlayerModel(key, resPath, skinName);


                return 0;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        /// <summary>
        /// Mirrors GetNpcModel and returns a boolean followed by the Model.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetPlayerModel_xlua_st_(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);

                {
                    int key = LuaAPI.xlua_tointeger(L, 1);

                    GameScene.CacheData.Model value;
                    bool gen_ret = GameScene.CacheData.GetPlayerModel(key, out value);
                    // The boolean is pushed before the Model, so Lua receives ok first.
                    LuaAPI.lua_pushboolean(L, gen_ret);
                    translator.Push(L, value);

                    return 2;
                }
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        /// <summary>
        /// Takes four arguments: an int type, an int productId, a resource path and a skin name.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_SetAdvBuildModel_xlua_st_(RealStatePtr L)
        {
            try
            {
                int type = LuaAPI.xlua_tointeger(L, 1);
                int productId = LuaAPI.xlua_tointeger(L, 2);
                string resPath = LuaAPI.lua_tostring(L, 3);
                string skinName = LuaAPI.lua_tostring(L, 4);

                GameScene.CacheData.SetAdvBuildModel(type, productId, resPath, skinName);


                return 0;
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        /// <summary>
        /// Takes a single int key, unlike SetAdvBuildModel's type and productId pair. It returns a
        /// boolean and a Model, in that order.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetAdvBuild_xlua_st_(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);

                {
                    int key = LuaAPI.xlua_tointeger(L, 1);

                    GameScene.CacheData.Model value;
                    bool gen_ret = GameScene.CacheData.GetAdvBuild(key, out value);
                    // The push order matches GetNpcModel and GetPlayerModel, so Lua reads the
                    // results the same way.
                    LuaAPI.lua_pushboolean(L, gen_ret);
                    translator.Push(L, value);

                    return 2;
                }
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        /// <summary>
        /// Returns the LuaTable that CacheData produces for an int resource type.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetResAddr_xlua_st_(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);

                {
                    int resType = LuaAPI.xlua_tointeger(L, 1);

                    XLua.LuaTable gen_ret = GameScene.CacheData.GetResAddr(resType);
                    // Pushing a LuaTable puts the referenced Lua table itself on the stack, so the
                    // script gets back an ordinary table.
                    translator.Push(L, gen_ret);

                    return 1;
                }
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        /// <summary>
        /// Keeps its int argument whole, while SetNpcCityType and ShowNpcCityType narrow their
        /// level to a byte.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetNpcCityType_xlua_st_(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);

                {
                    int leve = LuaAPI.xlua_tointeger(L, 1);

                    // The returned LuaTable is pushed as the single result, the same way as in
                    // GetResAddr.
                    XLua.LuaTable gen_ret = GameScene.CacheData.GetNpcCityType(leve);
                    translator.Push(L, gen_ret);

                    return 1;
                }
            }
            catch (System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
    }
}
