/*
 * Exposes UniGifImageAspectController to Lua through xLua. __Register installs a parameterless
 * constructor, the FixAspectRatio method, four readable members and three writable ones. Each
 * handler is a static callback that Lua invokes with the controller at stack index 1. A handler
 * finds the ObjectTranslator for the given state, reads its arguments from the Lua stack, calls
 * the C# member and pushes any result back, returning how many values it pushed. Caught C#
 * exceptions and argument shapes that match no branch both come back to Lua as errors.
 */
using System;

namespace XLua.CSObjectWrap {
    public class UniGifImageAspectControllerWrap {
        public static void __Register(IntPtr L) {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            Type type = typeof(UniGifImageAspectController);
            // The trailing counts line up with what is registered below: one method, four getters
            // and three setters. Keep them in step when adding or removing a RegisterFunc call.
            Utils.BeginObjectRegister(type, L, translator, 0, 1, 4, 3, -1);
            // The handler prefixes show the slot roles: names at -3 are callable methods, at -2
            // property getters and at -1 property setters. rectTransform has only a getter, so Lua
            // can read it but not assign it.
            Utils.RegisterFunc(L, -3, "FixAspectRatio", new LuaDLL.lua_CSFunction(_m_FixAspectRatio));
            Utils.RegisterFunc(L, -2, "rectTransform", new LuaDLL.lua_CSFunction(_g_get_rectTransform));
            Utils.RegisterFunc(L, -2, "m_originalWidth", new LuaDLL.lua_CSFunction(_g_get_m_originalWidth));
            Utils.RegisterFunc(L, -2, "m_originalHeight", new LuaDLL.lua_CSFunction(_g_get_m_originalHeight));
            Utils.RegisterFunc(L, -2, "m_fixOnUpdate", new LuaDLL.lua_CSFunction(_g_get_m_fixOnUpdate));
            Utils.RegisterFunc(L, -1, "m_originalWidth", new LuaDLL.lua_CSFunction(_s_set_m_originalWidth));
            Utils.RegisterFunc(L, -1, "m_originalHeight", new LuaDLL.lua_CSFunction(_s_set_m_originalHeight));
            Utils.RegisterFunc(L, -1, "m_fixOnUpdate", new LuaDLL.lua_CSFunction(_s_set_m_fixOnUpdate));
            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);
            // The class side gets __CreateInstance as its constructor and no static members.
            Utils.BeginClassRegister(type, L, new LuaDLL.lua_CSFunction(__CreateInstance), 1, 0, 0);
            Utils.EndClassRegister(type, L, translator);
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int __CreateInstance(IntPtr L) {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // A call with no arguments leaves one value on the stack. Any extra argument skips
                // this branch and ends in the invalid-arguments error below.
                if (LuaDLL.Lua.lua_gettop(L) == 1) {
                    UniGifImageAspectController instance = new UniGifImageAspectController();
                    translator.Push(L, instance);
                    return 1;
                }
            } catch (Exception e) {
                // Turns the exception, with its full text after the "c# exception:" prefix, into a
                // Lua error, so Lua sees an error instead of a C# exception escaping the callback.
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return LuaDLL.Lua.luaL_error(L, "invalid arguments to UniGifImageAspectController constructor!");
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_FixAspectRatio(IntPtr L) {
            try {
                // Index 1 is the receiver of a colon call such as controller:FixAspectRatio(...).
                // A wrong or nil receiver throws at the cast or at the call, and the catch reports
                // it.
                UniGifImageAspectController controller = (UniGifImageAspectController)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                int argCount = LuaDLL.Lua.lua_gettop(L);
                // Overloads are chosen by argument count, receiver included, and by Lua type:
                // three means width and height, two means width only, one means neither.
                if (argCount == 3 && LuaDLL.Lua.lua_type(L, 2) == LuaTypes.LUA_TNUMBER && LuaDLL.Lua.lua_type(L, 3) == LuaTypes.LUA_TNUMBER) {
                    int width = LuaDLL.Lua.xlua_tointeger(L, 2);
                    int height = LuaDLL.Lua.xlua_tointeger(L, 3);
                    controller.FixAspectRatio(width, height);
                    return 0;
                }
                // Example: controller:FixAspectRatio(320) has a count of 2 and becomes
                // FixAspectRatio(320, -1), with -1 filling the omitted height.
                if (argCount == 2 && LuaDLL.Lua.lua_type(L, 2) == LuaTypes.LUA_TNUMBER) {
                    int width = LuaDLL.Lua.xlua_tointeger(L, 2);
                    controller.FixAspectRatio(width, -1);
                    return 0;
                }
                // With only the receiver, both sizes are passed as -1. A count of 3 whose extra
                // values are not both numbers matches no branch and falls to the error below.
                if (argCount == 1) {
                    controller.FixAspectRatio(-1, -1);
                    return 0;
                }
            } catch (Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return LuaDLL.Lua.luaL_error(L, "invalid arguments to UniGifImageAspectController.FixAspectRatio!");
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_rectTransform(IntPtr L) {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UniGifImageAspectController controller = (UniGifImageAspectController)translator.FastGetCSObj(L, 1);
                // rectTransform goes through translator.Push, which wraps the object for Lua,
                // unlike the integer and boolean getters that push raw values.
                translator.Push(L, controller.rectTransform);
            } catch (Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_m_originalWidth(IntPtr L) {
            try {
                UniGifImageAspectController controller = (UniGifImageAspectController)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                // Each getter pushes one value and returns 1, so Lua receives it as the property
                // value.
                LuaDLL.Lua.xlua_pushinteger(L, controller.m_originalWidth);
            } catch (Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_m_originalHeight(IntPtr L) {
            try {
                UniGifImageAspectController controller = (UniGifImageAspectController)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                LuaDLL.Lua.xlua_pushinteger(L, controller.m_originalHeight);
            } catch (Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_m_fixOnUpdate(IntPtr L) {
            try {
                UniGifImageAspectController controller = (UniGifImageAspectController)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                LuaDLL.Lua.lua_pushboolean(L, controller.m_fixOnUpdate);
            } catch (Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_m_originalWidth(IntPtr L) {
            try {
                UniGifImageAspectController controller = (UniGifImageAspectController)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                // Setters read the new value from index 2 without checking its Lua type first.
                // They return 0 because nothing is pushed.
                controller.m_originalWidth = LuaDLL.Lua.xlua_tointeger(L, 2);
            } catch (Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_m_originalHeight(IntPtr L) {
            try {
                UniGifImageAspectController controller = (UniGifImageAspectController)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                controller.m_originalHeight = LuaDLL.Lua.xlua_tointeger(L, 2);
            } catch (Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _s_set_m_fixOnUpdate(IntPtr L) {
            try {
                UniGifImageAspectController controller = (UniGifImageAspectController)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                // lua_toboolean follows Lua truthiness: only nil and false give false, so
                // assigning 0 from Lua sets m_fixOnUpdate to true.
                controller.m_fixOnUpdate = LuaDLL.Lua.lua_toboolean(L, 2);
            } catch (Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }
    }
}
