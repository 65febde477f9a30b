/*
 * Exposes UniGifImage to Lua through xLua. __Register installs a parameterless constructor, seven
 * methods and four read-only properties. Each static handler receives the image at stack index 1,
 * reads any arguments, calls the matching C# member and returns how many values it pushed. The two
 * URL loaders pick an overload by argument count and Lua type, and fill the loop flag with true
 * when it is omitted; the coroutine variant hands its IEnumerator back to Lua. The playback
 * controls read nothing beyond the receiver, and every handler turns a caught C# exception into a
 * Lua error.
 */
using System;
using System.Collections;

namespace XLua.CSObjectWrap {
    public class UniGifImageWrap {
        public static void __Register(IntPtr L) {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            Type type = typeof(UniGifImage);
            // The counts match the registrations below: seven methods, four getters and zero
            // setters, so none of the properties can be assigned from Lua. Keep them in step when
            // adding members.
            Utils.BeginObjectRegister(type, L, translator, 0, 7, 4, 0, -1);
            Utils.RegisterFunc(L, -3, "SetGifFromUrl", new LuaDLL.lua_CSFunction(_m_SetGifFromUrl));
            Utils.RegisterFunc(L, -3, "SetGifFromUrlCoroutine", new LuaDLL.lua_CSFunction(_m_SetGifFromUrlCoroutine));
            Utils.RegisterFunc(L, -3, "Clear", new LuaDLL.lua_CSFunction(_m_Clear));
            Utils.RegisterFunc(L, -3, "Play", new LuaDLL.lua_CSFunction(_m_Play));
            Utils.RegisterFunc(L, -3, "Stop", new LuaDLL.lua_CSFunction(_m_Stop));
            Utils.RegisterFunc(L, -3, "Pause", new LuaDLL.lua_CSFunction(_m_Pause));
            Utils.RegisterFunc(L, -3, "Resume", new LuaDLL.lua_CSFunction(_m_Resume));
            Utils.RegisterFunc(L, -2, "nowState", new LuaDLL.lua_CSFunction(_g_get_nowState));
            Utils.RegisterFunc(L, -2, "loopCount", new LuaDLL.lua_CSFunction(_g_get_loopCount));
            Utils.RegisterFunc(L, -2, "width", new LuaDLL.lua_CSFunction(_g_get_width));
            Utils.RegisterFunc(L, -2, "height", new LuaDLL.lua_CSFunction(_g_get_height));
            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);
            // Only the constructor is registered on the class side; no static members are exposed.
            Utils.BeginClassRegister(type, L, new LuaDLL.lua_CSFunction(__CreateInstance), 1, 0, 0);
            Utils.EndClassRegister(type, L, translator);
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int __CreateInstance(IntPtr L) {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // A call with no arguments leaves one value on the stack. Anything more misses
                // this branch and reaches the invalid-arguments error.
                if (LuaDLL.Lua.lua_gettop(L) == 1) {
                    UniGifImage instance = new UniGifImage();
                    translator.Push(L, instance);
                    return 1;
                }
            } catch (Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return LuaDLL.Lua.luaL_error(L, "invalid arguments to UniGifImage constructor!");
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_SetGifFromUrl(IntPtr L) {
            try {
                // The receiver at index 1 comes from a colon call such as
                // gifImage:SetGifFromUrl(...).
                UniGifImage gifImage = (UniGifImage)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                int argCount = LuaDLL.Lua.lua_gettop(L);
                // The three-value form needs a string or nil URL and a genuine Lua boolean. A
                // number such as 1 in slot 3 is not accepted as a loop flag, so the call falls to
                // the error below.
                if (argCount == 3
                    && (LuaDLL.Lua.lua_isnil(L, 2) || LuaDLL.Lua.lua_type(L, 2) == LuaTypes.LUA_TSTRING)
                    && LuaDLL.Lua.lua_type(L, 3) == LuaTypes.LUA_TBOOLEAN) {
                    string url = LuaDLL.Lua.lua_tostring(L, 2);
                    bool loop = LuaDLL.Lua.lua_toboolean(L, 3);
                    gifImage.SetGifFromUrl(url, loop);
                    return 0;
                }
                // Example: gifImage:SetGifFromUrl(path) has a count of 2 and becomes
                // SetGifFromUrl(path, true), so the loop flag defaults to true. A nil URL also
                // passes this check and is read through lua_tostring just as a string would be.
                if (argCount == 2
                    && (LuaDLL.Lua.lua_isnil(L, 2) || LuaDLL.Lua.lua_type(L, 2) == LuaTypes.LUA_TSTRING)) {
                    string url = LuaDLL.Lua.lua_tostring(L, 2);
                    gifImage.SetGifFromUrl(url, true);
                    return 0;
                }
            } catch (Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return LuaDLL.Lua.luaL_error(L, "invalid arguments to UniGifImage.SetGifFromUrl!");
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_SetGifFromUrlCoroutine(IntPtr L) {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UniGifImage gifImage = (UniGifImage)translator.FastGetCSObj(L, 1);
                int argCount = LuaDLL.Lua.lua_gettop(L);
                // The argument checks mirror SetGifFromUrl. The only difference is that one value,
                // the enumerator, is returned instead of none.
                if (argCount == 3
                    && (LuaDLL.Lua.lua_isnil(L, 2) || LuaDLL.Lua.lua_type(L, 2) == LuaTypes.LUA_TSTRING)
                    && LuaDLL.Lua.lua_type(L, 3) == LuaTypes.LUA_TBOOLEAN) {
                    string url = LuaDLL.Lua.lua_tostring(L, 2);
                    bool loop = LuaDLL.Lua.lua_toboolean(L, 3);
                    IEnumerator routine = gifImage.SetGifFromUrlCoroutine(url, loop);
                    // PushAny pushes the enumerator by its runtime type. The wrapper neither
                    // starts nor steps it, so driving it is left to the Lua caller.
                    translator.PushAny(L, routine);
                    return 1;
                }
                if (argCount == 2
                    && (LuaDLL.Lua.lua_isnil(L, 2) || LuaDLL.Lua.lua_type(L, 2) == LuaTypes.LUA_TSTRING)) {
                    string url = LuaDLL.Lua.lua_tostring(L, 2);
                    IEnumerator routine = gifImage.SetGifFromUrlCoroutine(url, true);
                    translator.PushAny(L, routine);
                    return 1;
                }
            } catch (Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return LuaDLL.Lua.luaL_error(L, "invalid arguments to UniGifImage.SetGifFromUrlCoroutine!");
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_Clear(IntPtr L) {
            try {
                // These no-argument methods do not check the count, so extra Lua arguments are
                // ignored. The return sits inside the try because every path returns either there
                // or in the catch, so no trailing error return is needed.
                UniGifImage gifImage = (UniGifImage)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                gifImage.Clear();
                return 0;
            } catch (Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_Play(IntPtr L) {
            try {
                UniGifImage gifImage = (UniGifImage)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                // Same shape as Clear: the receiver only, nothing pushed, and a return of 0.
                gifImage.Play();
                return 0;
            } catch (Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_Stop(IntPtr L) {
            try {
                UniGifImage gifImage = (UniGifImage)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                gifImage.Stop();
                return 0;
            } catch (Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_Pause(IntPtr L) {
            try {
                UniGifImage gifImage = (UniGifImage)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                gifImage.Pause();
                return 0;
            } catch (Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _m_Resume(IntPtr L) {
            try {
                UniGifImage gifImage = (UniGifImage)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                gifImage.Resume();
                return 0;
            } catch (Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_nowState(IntPtr L) {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                UniGifImage gifImage = (UniGifImage)translator.FastGetCSObj(L, 1);
                // nowState goes through translator.Push rather than a raw integer push, so Lua
                // gets it in whatever form the translator uses for its C# type.
                translator.Push(L, gifImage.nowState);
            } catch (Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_loopCount(IntPtr L) {
            try {
                UniGifImage gifImage = (UniGifImage)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                // loopCount, width and height are pushed as Lua integers, and each getter returns
                // 1 for the single value.
                LuaDLL.Lua.xlua_pushinteger(L, gifImage.loopCount);
            } catch (Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_width(IntPtr L) {
            try {
                UniGifImage gifImage = (UniGifImage)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                LuaDLL.Lua.xlua_pushinteger(L, gifImage.width);
            } catch (Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int _g_get_height(IntPtr L) {
            try {
                UniGifImage gifImage = (UniGifImage)ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                // If the receiver is not a UniGifImage, the failure surfaces as a Lua error from
                // the catch, not as a nil result.
                LuaDLL.Lua.xlua_pushinteger(L, gifImage.height);
            } catch (Exception e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }
    }
}
