/*
 * Exposes one C# class and five enums to Lua through xLua. Each wrapper's __Register fills the
 * object metatable and the class table for its type, using the translator that
 * ObjectTranslatorPool holds for the Lua state L. The ED.RC4 wrapper registers four instance
 * methods and a constructor callback. Every callback reads its arguments from fixed stack slots,
 * calls the C# member, pushes the result and returns how many values it pushed. The enum wrappers
 * register each member as a constant, plus a __CastFrom function that turns a Lua number or member
 * name into the enum value; in every __Register the object side is begun and ended before the
 * class side.
 */
namespace XLua.CSObjectWrap
{
    using System;
	using XLua.LuaDLL;
    using LuaAPI = XLua.LuaDLL.Lua;


    /// <summary>
    /// Bridges ED.RC4 instances to Lua; its callbacks are static because they are handed to the
    /// native Lua state as lua_CSFunction delegates, which the MonoPInvokeCallback attribute marks
    /// for AOT builds.
    /// </summary>
    public class EDRC4Wrap
    {
        /// <summary>
        /// Registers the wrapper on L: the object part fills the metatable used for pushed ED.RC4
        /// objects with four methods, matching the count 4 passed to BeginObjectRegister, and the
        /// class part installs __CreateInstance as the constructor callback.
        /// </summary>
        public static void __Register(IntPtr L)
        {
			// Find locates the translator tied to this Lua state; each callback below repeats the
			// lookup because static callbacks receive only L.
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(ED.RC4);
			Utils.BeginObjectRegister(type, L, translator, 0, 4, 0, 0);
			
			// Each name is the key Lua code uses after a colon, e.g. obj:Encrypt(data), which
			// places obj in slot 1 and data in slot 2 for the callback.
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ReturnByte", _m_ReturnByte);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "Reset", _m_Reset);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "Encrypt", _m_Encrypt);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "Decrypt", _m_Decrypt);
			
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

		    // No static members are registered between this Begin and the End below, so calling
		    // the class from Lua reaches only __CreateInstance.
		    Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
			
			
            
			
			
			// Closes the class registration begun above; it must follow BeginClassRegister for the
			// same type and state.
			Utils.EndClassRegister(type, L, translator);
        }

        /// <summary>
        /// Constructor callback: it succeeds only when the stack has exactly two slots and slot 2
        /// is a string or nil, and slot 1 is never read. A call with one string key gives a top of
        /// 2, builds one instance, pushes it and returns 1; any other shape, such as three slots or
        /// a number key, falls through to the invalid-arguments error.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            try {
                // lua_isnil is tested first so nil also passes; lua_type is compared rather than a
                // string-convertibility test, so a number in slot 2 is rejected instead of being
                // turned into a key.
                if(LuaAPI.lua_gettop(L) == 2 && (LuaAPI.lua_isnil(L, 2) || LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TSTRING))
                {
                    string _key = LuaAPI.lua_tostring(L, 2);
                    
                    ED.RC4 gen_ret = new ED.RC4(_key);
                    // Pushes the new object as the single result; the returned 1 is that result
                    // count.
                    translator.Push(L, gen_ret);
                    return 1;
                }
                
            } catch(System.Exception gen_e) {
                // An exception from the conversion or the constructor becomes a Lua error carrying
                // the exception text, so no managed exception leaves the callback.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached only when the argument check above fails.
            return LuaAPI.luaL_error(L, "invalid arguments to ED.RC4 constructor!");
            
        }
        
        
        /// <summary>
        /// Wraps ReturnByte: slot 1 is the instance and slot 2 an integer narrowed to a byte; the
        /// byte result returns to Lua as an integer in 0..255.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _m_ReturnByte(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                
			    // FastGetCSObj fetches the C# object behind slot 1; if it is not an ED.RC4 the
			    // cast throws, if it is null the call below throws, and both end in the catch.
			    ED.RC4 gen_to_be_invoked = (ED.RC4)translator.FastGetCSObj(L, 1);
                {
                    // In the default unchecked context the cast keeps only the low 8 bits, so 300
                    // becomes 44 and -1 becomes 255.
                    byte _b = (byte)LuaAPI.xlua_tointeger(L, 2);
                    
                        byte gen_ret = gen_to_be_invoked.ReturnByte( _b );
                        LuaAPI.xlua_pushinteger(L, gen_ret);
                    
                    
                    return 1;
                }
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Wraps Reset on the instance in slot 1; nothing is pushed, so it returns 0 and Lua sees
        /// no results.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _m_Reset(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                
			    ED.RC4 gen_to_be_invoked = (ED.RC4)translator.FastGetCSObj(L, 1);
                
                    gen_to_be_invoked.Reset(  );
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Wraps Encrypt: the Lua string in slot 2 is read as bytes, passed to the instance, and
        /// the returned array is pushed back as one Lua string.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _m_Encrypt(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                
			    ED.RC4 gen_to_be_invoked = (ED.RC4)translator.FastGetCSObj(L, 1);
                {
                    // Slot 2 is read without a type check; how a non-string value converts is left
                    // to lua_tobytes.
                    byte[] _data = LuaAPI.lua_tobytes(L, 2);
                    
                        byte[] gen_ret = gen_to_be_invoked.Encrypt( _data );
                        // The byte[] overload of lua_pushstring is used so the result reaches Lua
                        // as a string value rather than as a wrapped C# array.
                        LuaAPI.lua_pushstring(L, gen_ret);
                        
                    
                    
                    
                    return 1;
                }
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Mirrors _m_Encrypt but calls Decrypt: same slots, same byte-string conversion in and
        /// out, one result.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _m_Decrypt(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                
			    ED.RC4 gen_to_be_invoked = (ED.RC4)translator.FastGetCSObj(L, 1);
                {
                    byte[] _data = LuaAPI.lua_tobytes(L, 2);
                    
                        byte[] gen_ret = gen_to_be_invoked.Decrypt( _data );
                        LuaAPI.lua_pushstring(L, gen_ret);
                        
                    
                    
                    
                    return 1;
                }
                
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		
		
		
		
    }

    /// <summary>
    /// Exposes TimeSchedulerType to Lua as a class table holding its two members and a __CastFrom
    /// converter; instances get no methods, so the object side registers nothing.
    /// </summary>
    public class TimeSchedulerTypeWrap
	{
		public static void __Register(IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type enumType = typeof(TimeSchedulerType);
			Utils.BeginObjectRegister(enumType, L, translator, 0, 0, 0, 0);
			Utils.EndObjectRegister(enumType, L, translator, null, null,
			    null, null, null);
            
			// No constructor is passed (null), and the count 3 matches the two members plus
			// __CastFrom registered below.
			Utils.BeginClassRegister(enumType, L, null, 3, 0, 0);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "CoroutineUpdate", TimeSchedulerType.CoroutineUpdate);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Update", TimeSchedulerType.Update);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "__CastFrom", __CastFrom);
            
			Utils.EndClassRegister(enumType, L, translator);
		}

		/// <summary>
		/// Converts slot 1 to TimeSchedulerType: a number is cast directly, a string must equal one
		/// registered member name, and any other type raises a Lua error. On success one value is
		/// pushed and 1 is returned.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
		static int __CastFrom(IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		    LuaTypes lua_type = LuaAPI.lua_type(L, 1);
			if(lua_type == LuaTypes.LUA_TNUMBER)
			{
			    // An enum cast accepts any integer, so a value such as 99 is pushed as a
			    // TimeSchedulerType even though no member carries it.
			    translator.PushTimeSchedulerType(L, (TimeSchedulerType)LuaAPI.xlua_tointeger(L, 1));
			}
			else if(lua_type == LuaTypes.LUA_TSTRING)
			{
			    // Each branch compares slot 1 with one registered name; a string matching none
			    // reaches the error branch.
			    if(LuaAPI.xlua_is_eq_str(L, 1, "CoroutineUpdate")) {
                    translator.PushTimeSchedulerType(L, TimeSchedulerType.CoroutineUpdate);
                }
			    else if(LuaAPI.xlua_is_eq_str(L, 1, "Update")) {
                    translator.PushTimeSchedulerType(L, TimeSchedulerType.Update);
                }
			    else
                {
                    return LuaAPI.luaL_error(L, "invalid string for TimeSchedulerType!");
                }
			}
            else
            {
                // Covers nil, booleans, tables and every other type that is neither number nor
                // string; the Lua type is appended to the message.
                return LuaAPI.luaL_error(L, "invalid lua type for TimeSchedulerType! Expect number or string, got + " + lua_type);
            }
            
            // Only success paths reach here, each having pushed exactly one value.
            return 1;
		}
	}

    /// <summary>
    /// Same shape as TimeSchedulerTypeWrap, for Network.NetWorkState.
    /// </summary>
    public class NetworkNetWorkStateWrap
	{
		public static void __Register(IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type enumType = typeof(Network.NetWorkState);
			Utils.BeginObjectRegister(enumType, L, translator, 0, 0, 0, 0);
			Utils.EndObjectRegister(enumType, L, translator, null, null,
			    null, null, null);
            
			// Six members plus __CastFrom give the class count 7.
			Utils.BeginClassRegister(enumType, L, null, 7, 0, 0);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "CLOSED", Network.NetWorkState.CLOSED);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "CONNECTING", Network.NetWorkState.CONNECTING);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "CONNECTED", Network.NetWorkState.CONNECTED);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "DISCONNECTED", Network.NetWorkState.DISCONNECTED);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "TIMEOUT", Network.NetWorkState.TIMEOUT);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "ERROR", Network.NetWorkState.ERROR);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "__CastFrom", __CastFrom);
            
			Utils.EndClassRegister(enumType, L, translator);
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
		static int __CastFrom(IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		    LuaTypes lua_type = LuaAPI.lua_type(L, 1);
			if(lua_type == LuaTypes.LUA_TNUMBER)
			{
			    // A number matching none of the six members still becomes a NetWorkState, since
			    // the enum cast does not validate it.
			    translator.PushNetworkNetWorkState(L, (Network.NetWorkState)LuaAPI.xlua_tointeger(L, 1));
			}
			else if(lua_type == LuaTypes.LUA_TSTRING)
			{
			    // The string chain lists the same six names as the RegisterObject calls above; a
			    // member added to one list must be added to the other as well.
			    if(LuaAPI.xlua_is_eq_str(L, 1, "CLOSED")) {
                    translator.PushNetworkNetWorkState(L, Network.NetWorkState.CLOSED);
                }
			    else if(LuaAPI.xlua_is_eq_str(L, 1, "CONNECTING")) {
                    translator.PushNetworkNetWorkState(L, Network.NetWorkState.CONNECTING);
                }
			    else if(LuaAPI.xlua_is_eq_str(L, 1, "CONNECTED")) {
                    translator.PushNetworkNetWorkState(L, Network.NetWorkState.CONNECTED);
                }
			    else if(LuaAPI.xlua_is_eq_str(L, 1, "DISCONNECTED")) {
                    translator.PushNetworkNetWorkState(L, Network.NetWorkState.DISCONNECTED);
                }
			    else if(LuaAPI.xlua_is_eq_str(L, 1, "TIMEOUT")) {
                    translator.PushNetworkNetWorkState(L, Network.NetWorkState.TIMEOUT);
                }
			    else if(LuaAPI.xlua_is_eq_str(L, 1, "ERROR")) {
                    translator.PushNetworkNetWorkState(L, Network.NetWorkState.ERROR);
                }
			    else
                {
                    return LuaAPI.luaL_error(L, "invalid string for Network.NetWorkState!");
                }
			}
            else
            {
                // Any slot-1 type other than number or string ends here.
                return LuaAPI.luaL_error(L, "invalid lua type for Network.NetWorkState! Expect number or string, got + " + lua_type);
            }
            
            return 1;
		}
	}

    /// <summary>
    /// Wraps TimeCounter.TimerType the same way.
    /// </summary>
    public class TimeCounterTimerTypeWrap
	{
		public static void __Register(IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type enumType = typeof(TimeCounter.TimerType);
			Utils.BeginObjectRegister(enumType, L, translator, 0, 0, 0, 0);
			Utils.EndObjectRegister(enumType, L, translator, null, null,
			    null, null, null);
            
			// Seven members plus __CastFrom give the class count 8.
			Utils.BeginClassRegister(enumType, L, null, 8, 0, 0);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "SECONDS", TimeCounter.TimerType.SECONDS);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "MINUTE", TimeCounter.TimerType.MINUTE);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "HOUR", TimeCounter.TimerType.HOUR);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "MSECOND", TimeCounter.TimerType.MSECOND);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "HMINUTE", TimeCounter.TimerType.HMINUTE);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "HMSECOND", TimeCounter.TimerType.HMSECOND);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Auto", TimeCounter.TimerType.Auto);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "__CastFrom", __CastFrom);
            
			Utils.EndClassRegister(enumType, L, translator);
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
		static int __CastFrom(IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		    LuaTypes lua_type = LuaAPI.lua_type(L, 1);
			if(lua_type == LuaTypes.LUA_TNUMBER)
			{
			    // Numbers bypass the name checks and are cast without validation against the seven
			    // members.
			    translator.PushTimeCounterTimerType(L, (TimeCounter.TimerType)LuaAPI.xlua_tointeger(L, 1));
			}
			else if(lua_type == LuaTypes.LUA_TSTRING)
			{
			    // For example the string "HOUR" fails the first two comparisons and pushes
			    // TimerType.HOUR on the third.
			    if(LuaAPI.xlua_is_eq_str(L, 1, "SECONDS")) {
                    translator.PushTimeCounterTimerType(L, TimeCounter.TimerType.SECONDS);
                }
			    else if(LuaAPI.xlua_is_eq_str(L, 1, "MINUTE")) {
                    translator.PushTimeCounterTimerType(L, TimeCounter.TimerType.MINUTE);
                }
			    else if(LuaAPI.xlua_is_eq_str(L, 1, "HOUR")) {
                    translator.PushTimeCounterTimerType(L, TimeCounter.TimerType.HOUR);
                }
			    else if(LuaAPI.xlua_is_eq_str(L, 1, "MSECOND")) {
                    translator.PushTimeCounterTimerType(L, TimeCounter.TimerType.MSECOND);
                }
			    else if(LuaAPI.xlua_is_eq_str(L, 1, "HMINUTE")) {
                    translator.PushTimeCounterTimerType(L, TimeCounter.TimerType.HMINUTE);
                }
			    else if(LuaAPI.xlua_is_eq_str(L, 1, "HMSECOND")) {
                    translator.PushTimeCounterTimerType(L, TimeCounter.TimerType.HMSECOND);
                }
			    else if(LuaAPI.xlua_is_eq_str(L, 1, "Auto")) {
                    translator.PushTimeCounterTimerType(L, TimeCounter.TimerType.Auto);
                }
			    else
                {
                    // Raised for a string that names none of the seven members.
                    return LuaAPI.luaL_error(L, "invalid string for TimeCounter.TimerType!");
                }
			}
            else
            {
                return LuaAPI.luaL_error(L, "invalid lua type for TimeCounter.TimerType! Expect number or string, got + " + lua_type);
            }
            
            return 1;
		}
	}

    /// <summary>
    /// Wraps TMPro.HorizontalAlignmentOptions the same way.
    /// </summary>
    public class TMProHorizontalAlignmentOptionsWrap
	{
		public static void __Register(IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type enumType = typeof(TMPro.HorizontalAlignmentOptions);
			Utils.BeginObjectRegister(enumType, L, translator, 0, 0, 0, 0);
			Utils.EndObjectRegister(enumType, L, translator, null, null,
			    null, null, null);
            
			// Six members plus __CastFrom give the class count 7.
			Utils.BeginClassRegister(enumType, L, null, 7, 0, 0);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Left", TMPro.HorizontalAlignmentOptions.Left);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Center", TMPro.HorizontalAlignmentOptions.Center);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Right", TMPro.HorizontalAlignmentOptions.Right);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Justified", TMPro.HorizontalAlignmentOptions.Justified);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Flush", TMPro.HorizontalAlignmentOptions.Flush);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Geometry", TMPro.HorizontalAlignmentOptions.Geometry);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "__CastFrom", __CastFrom);
            
			Utils.EndClassRegister(enumType, L, translator);
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
		static int __CastFrom(IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		    LuaTypes lua_type = LuaAPI.lua_type(L, 1);
			if(lua_type == LuaTypes.LUA_TNUMBER)
			{
			    // A number is cast as is, so an integer naming no member is accepted unchanged.
			    translator.PushTMProHorizontalAlignmentOptions(L, (TMPro.HorizontalAlignmentOptions)LuaAPI.xlua_tointeger(L, 1));
			}
			else if(lua_type == LuaTypes.LUA_TSTRING)
			{
			    // Six name comparisons, mirroring the six RegisterObject calls above.
			    if(LuaAPI.xlua_is_eq_str(L, 1, "Left")) {
                    translator.PushTMProHorizontalAlignmentOptions(L, TMPro.HorizontalAlignmentOptions.Left);
                }
			    else if(LuaAPI.xlua_is_eq_str(L, 1, "Center")) {
                    translator.PushTMProHorizontalAlignmentOptions(L, TMPro.HorizontalAlignmentOptions.Center);
                }
			    else if(LuaAPI.xlua_is_eq_str(L, 1, "Right")) {
                    translator.PushTMProHorizontalAlignmentOptions(L, TMPro.HorizontalAlignmentOptions.Right);
                }
			    else if(LuaAPI.xlua_is_eq_str(L, 1, "Justified")) {
                    translator.PushTMProHorizontalAlignmentOptions(L, TMPro.HorizontalAlignmentOptions.Justified);
                }
			    else if(LuaAPI.xlua_is_eq_str(L, 1, "Flush")) {
                    translator.PushTMProHorizontalAlignmentOptions(L, TMPro.HorizontalAlignmentOptions.Flush);
                }
			    else if(LuaAPI.xlua_is_eq_str(L, 1, "Geometry")) {
                    translator.PushTMProHorizontalAlignmentOptions(L, TMPro.HorizontalAlignmentOptions.Geometry);
                }
			    else
                {
                    // Raised for a string that names none of the six alignment members.
                    return LuaAPI.luaL_error(L, "invalid string for TMPro.HorizontalAlignmentOptions!");
                }
			}
            else
            {
                return LuaAPI.luaL_error(L, "invalid lua type for TMPro.HorizontalAlignmentOptions! Expect number or string, got + " + lua_type);
            }
            
            return 1;
		}
	}

    /// <summary>
    /// Wraps TMPro.FontWeight the same way.
    /// </summary>
    public class TMProFontWeightWrap
	{
		public static void __Register(IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type enumType = typeof(TMPro.FontWeight);
			Utils.BeginObjectRegister(enumType, L, translator, 0, 0, 0, 0);
			Utils.EndObjectRegister(enumType, L, translator, null, null,
			    null, null, null);
            
			// Nine members plus __CastFrom give the class count 10.
			Utils.BeginClassRegister(enumType, L, null, 10, 0, 0);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Thin", TMPro.FontWeight.Thin);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "ExtraLight", TMPro.FontWeight.ExtraLight);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Light", TMPro.FontWeight.Light);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Regular", TMPro.FontWeight.Regular);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Medium", TMPro.FontWeight.Medium);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "SemiBold", TMPro.FontWeight.SemiBold);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Bold", TMPro.FontWeight.Bold);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Heavy", TMPro.FontWeight.Heavy);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Black", TMPro.FontWeight.Black);
			Utils.RegisterFunc(L, Utils.CLS_IDX, "__CastFrom", __CastFrom);
            
			Utils.EndClassRegister(enumType, L, translator);
		}

		[MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
		static int __CastFrom(IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		    LuaTypes lua_type = LuaAPI.lua_type(L, 1);
			if(lua_type == LuaTypes.LUA_TNUMBER)
			{
			    // The integer in slot 1 is cast to FontWeight without checking it against the nine
			    // named members.
			    translator.PushTMProFontWeight(L, (TMPro.FontWeight)LuaAPI.xlua_tointeger(L, 1));
			}
			else if(lua_type == LuaTypes.LUA_TSTRING)
			{
			    // Nine name comparisons in the same order as the registrations; the first match
			    // pushes its member and skips the rest.
			    if(LuaAPI.xlua_is_eq_str(L, 1, "Thin")) {
                    translator.PushTMProFontWeight(L, TMPro.FontWeight.Thin);
                }
			    else if(LuaAPI.xlua_is_eq_str(L, 1, "ExtraLight")) {
                    translator.PushTMProFontWeight(L, TMPro.FontWeight.ExtraLight);
                }
			    else if(LuaAPI.xlua_is_eq_str(L, 1, "Light")) {
                    translator.PushTMProFontWeight(L, TMPro.FontWeight.Light);
                }
			    else if(LuaAPI.xlua_is_eq_str(L, 1, "Regular")) {
                    translator.PushTMProFontWeight(L, TMPro.FontWeight.Regular);
                }
			    else if(LuaAPI.xlua_is_eq_str(L, 1, "Medium")) {
                    translator.PushTMProFontWeight(L, TMPro.FontWeight.Medium);
                }
			    else if(LuaAPI.xlua_is_eq_str(L, 1, "SemiBold")) {
                    translator.PushTMProFontWeight(L, TMPro.FontWeight.SemiBold);
                }
			    else if(LuaAPI.xlua_is_eq_str(L, 1, "Bold")) {
                    translator.PushTMProFontWeight(L, TMPro.FontWeight.Bold);
                }
			    else if(LuaAPI.xlua_is_eq_str(L, 1, "Heavy")) {
                    translator.PushTMProFontWeight(L, TMPro.FontWeight.Heavy);
                }
			    else if(LuaAPI.xlua_is_eq_str(L, 1, "Black")) {
                    translator.PushTMProFontWeight(L, TMPro.FontWeight.Black);
                }
			    else
                {
                    // Raised for a string that names none of the nine weights.
                    return LuaAPI.luaL_error(L, "invalid string for TMPro.FontWeight!");
                }
			}
            else
            {
                // Any slot-1 type other than number or string ends here, with the Lua type in the
                // message.
                return LuaAPI.luaL_error(L, "invalid lua type for TMPro.FontWeight! Expect number or string, got + " + lua_type);
            }
            
            // Only success paths reach here, each having pushed exactly one FontWeight.
            return 1;
		}
	}


}
