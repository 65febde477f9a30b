/*
 * Exposes five C# types to Lua through xLua. Each wrapper class has a __Register method that finds
 * the ObjectTranslator bound to the Lua state and fills the type's instance tables of methods,
 * getters and setters, then its class table with a constructor and any static functions. Lua later
 * calls the registered static callbacks. These read the target object from stack index 1 and
 * arguments from index 2, call into the C# object, push any result and return how many values they
 * pushed. Every callback catches C# exceptions and raises them as Lua errors carrying the
 * exception text. Each __Register closes the object registration before it opens the class
 * registration.
 */
namespace XLua.CSObjectWrap
{
    using System;
	using System.Collections.Generic;
	using UnityEngine;
	using RealStatePtr = System.IntPtr;
	
    /// <summary>
    /// Lua wrapper for DOTweenExtension that registers no members at all, only a class entry whose
    /// constructor refuses to run.
    /// </summary>
    public class DOTweenExtensionWrap 
    {
		/// <summary>
		/// Builds empty instance tables, because every object count is zero and nothing is
		/// registered before EndObjectRegister. The class table's only callable is
		/// __CreateInstance.
		/// </summary>
		public static void __Register(System.IntPtr L)
		{
			// Find maps the raw state pointer to its ObjectTranslator. The callbacks below repeat
			// this lookup because they are static and receive nothing but the state pointer.
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(DOTweenExtension);
			Utils.BeginObjectRegister(type, L, translator, 0, 0, 0, 0);
			
			Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

            // The class table gets no static functions, so from Lua the type can only be called as
            // a constructor, and that call fails.
            Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
            
            Utils.EndClassRegister(type, L, translator);
        }
		
		
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(System.IntPtr L)
        {
            
            // Calling the type from Lua always ends here, so no DOTweenExtension instance can be
            // created from script.
            return XLua.LuaDLL.Lua.luaL_error(L, "DOTweenExtension does not have a constructor!");
        }
        
		
		
		
		
    }

    /// <summary>
    /// Lua wrapper for DebugLogger: no instance members, a no-argument constructor, and two static
    /// functions on the class table.
    /// </summary>
    public class DebugLoggerWrap 
    {
		public static void __Register(System.IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(DebugLogger);
			// All object counts are zero, and no instance method, getter or setter is registered
			// before EndObjectRegister.
			Utils.BeginObjectRegister(type, L, translator, 0, 0, 0, 0);
			
			Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

            // The two functions registered under CLS_IDX become fields of the class table, so Lua
            // calls them as DebugLogger.ShowLogger() and DebugLogger.HideLogger() without an
            // instance.
            Utils.BeginClassRegister(type, L, __CreateInstance, 3, 0, 0);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "ShowLogger", _m_ShowLogger_xlua_st_);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "HideLogger", _m_HideLogger_xlua_st_);
            
			
			
			
			Utils.EndClassRegister(type, L, translator);
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // The constructor runs only when exactly one value is on the Lua stack. Passing
                // any argument adds a value and sends the call to the error below.
                if(LuaDLL.Lua.lua_gettop(L) == 1)
                {
                    
                    // The new object is pushed as the single return value, so the Lua caller
                    // receives the wrapped DebugLogger.
                    DebugLogger gen_ret = new DebugLogger();
                    translator.Push(L, gen_ret);
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                // An exception from the constructor is turned into a Lua error whose message
                // contains the exception's text.
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached when the stack size is not one. For example, DebugLogger(x) leaves two
            // values, skips the if, and raises this error.
            return LuaDLL.Lua.luaL_error(L, "invalid arguments to DebugLogger constructor!");
        }
        
		
        
        
        
        
        
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowLogger_xlua_st_(RealStatePtr L)
        {
            // Static function: nothing is read from the stack, so any arguments the Lua caller
            // supplies are ignored.
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
                    
					// The DebugLogger returned by ShowLogger is pushed for Lua. The return of 1
					// tells Lua that exactly one value on top of the stack is the result.
					DebugLogger __cl_gen_ret = DebugLogger.ShowLogger();
					translator.Push(L, __cl_gen_ret);
					
					
					
					return 1;
				
            } catch(System.Exception __gen_e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + __gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_HideLogger_xlua_st_(RealStatePtr L)
        {
            // No translator is looked up here, because HideLogger takes no arguments and pushes no
            // result.
            try {
                
                    
					DebugLogger.HideLogger(  );
					
					
					
					
					// Returning 0 gives the Lua caller no values.
					return 0;
				
            } catch(System.Exception __gen_e) {
				return LuaDLL.Lua.luaL_error(L, "c# exception:" + __gen_e);
            }
        }
        
		
		
		
		
    }

    /// <summary>
    /// Lua wrapper for DragGroup, exposing eight instance methods, eight readable and writable
    /// members, and a no-argument constructor.
    /// </summary>
    public class DragGroupWrap 
    {
		public static void __Register(System.IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(DragGroup);
			// The last three counts match the eight methods, eight getters and eight setters
			// registered before EndObjectRegister.
			Utils.BeginObjectRegister(type, L, translator, 0, 8, 8, 8);
			
			// Each Lua-side key equals the C# member name as written, DoAddGragItem included, so
			// Lua code must use that exact spelling.
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "DoAddGragItem", _m_DoAddGragItem);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "RemoveItem", _m_RemoveItem);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "DoClearDragItems", _m_DoClearDragItems);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "RemoveSubstitute", _m_RemoveSubstitute);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnBeginDrag", _m_OnBeginDrag);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnDrag", _m_OnDrag);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnEndDrag", _m_OnEndDrag);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "Substitute", _m_Substitute);
			
			
			// Getters and setters share the same eight names. A Lua read of group.ZOrder goes to
			// the getter table, and an assignment to it goes to the setter table.
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "throughObject", _g_get_throughObject);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "throughDir", _g_get_throughDir);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "ZOrder", _g_get_ZOrder);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "bThrough", _g_get_bThrough);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "dragItems", _g_get_dragItems);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "dropDownArea", _g_get_dropDownArea);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "onBeginDrag", _g_get_onBeginDrag);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "onEndDrag", _g_get_onEndDrag);
            
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "throughObject", _s_set_throughObject);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "throughDir", _s_set_throughDir);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "ZOrder", _s_set_ZOrder);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "bThrough", _s_set_bThrough);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "dragItems", _s_set_dragItems);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "dropDownArea", _s_set_dropDownArea);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "onBeginDrag", _s_set_onBeginDrag);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "onEndDrag", _s_set_onEndDrag);
            
			Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

            // No static functions are registered, so the class table offers only construction
            // through __CreateInstance.
            Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
            
            
			
			
			
			Utils.EndClassRegister(type, L, translator);
        }
		
		
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // As with the other constructors, only a call with no arguments, which leaves one
                // stack value, creates a DragGroup.
                if(LuaDLL.Lua.lua_gettop(L) == 1)
                {
                    
                    DragGroup gen_ret = new DragGroup();
                    translator.Push(L, gen_ret);
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            // Any call with arguments falls through to this error.
            return LuaDLL.Lua.luaL_error(L, "invalid arguments to DragGroup constructor!");
        }
        
		
        
        
        
        
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_DoAddGragItem(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    // FastGetCSObj takes the receiver from stack index 1. Lua therefore has to call
			    // with colon syntax, group:DoAddGragItem(item), so the group lands in that slot.
			    DragGroup gen_to_be_invoked = (DragGroup)translator.FastGetCSObj(L, 1);
                
                    // The item is converted from stack index 2, the first argument after the
                    // receiver.
                    DragItem _item = (DragItem)translator.GetObject(L, 2, typeof(DragItem));
                    
                    gen_to_be_invoked.DoAddGragItem( _item );
                    
                    
                    
                    // The method returns nothing, so no value is pushed and the count is zero.
                    return 0;
                
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RemoveItem(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    DragGroup gen_to_be_invoked = (DragGroup)translator.FastGetCSObj(L, 1);
                
                    // RemoveItem follows the same shape as DoAddGragItem: receiver at index 1 and
                    // DragItem at index 2.
                    DragItem _item = (DragItem)translator.GetObject(L, 2, typeof(DragItem));
                    
                    gen_to_be_invoked.RemoveItem( _item );
                    
                    
                    
                    return 0;
                
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_DoClearDragItems(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    DragGroup gen_to_be_invoked = (DragGroup)translator.FastGetCSObj(L, 1);
                
                    // Takes no arguments beyond the receiver, so only index 1 is read.
                    gen_to_be_invoked.DoClearDragItems(  );
                    
                    
                    
                    return 0;
                
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RemoveSubstitute(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    DragGroup gen_to_be_invoked = (DragGroup)translator.FastGetCSObj(L, 1);
                
                    // Also reads only the receiver and returns no values to Lua.
                    gen_to_be_invoked.RemoveSubstitute(  );
                    
                    
                    
                    return 0;
                
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_OnBeginDrag(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    DragGroup gen_to_be_invoked = (DragGroup)translator.FastGetCSObj(L, 1);
                
                {
                    // The pointer event is converted from index 2. The drag handler can therefore
                    // be driven from Lua with a PointerEventData object the script already holds.
                    UnityEngine.EventSystems.PointerEventData _pointEvent = (UnityEngine.EventSystems.PointerEventData)translator.GetObject(L, 2, typeof(UnityEngine.EventSystems.PointerEventData));
                    
                    gen_to_be_invoked.OnBeginDrag( _pointEvent );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_OnDrag(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    DragGroup gen_to_be_invoked = (DragGroup)translator.FastGetCSObj(L, 1);
                
                {
                    // Same conversion as for OnBeginDrag: the event comes from index 2 and is
                    // passed to the group's OnDrag.
                    UnityEngine.EventSystems.PointerEventData _pointEvent = (UnityEngine.EventSystems.PointerEventData)translator.GetObject(L, 2, typeof(UnityEngine.EventSystems.PointerEventData));
                    
                    gen_to_be_invoked.OnDrag( _pointEvent );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_OnEndDrag(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    DragGroup gen_to_be_invoked = (DragGroup)translator.FastGetCSObj(L, 1);
                
                {
                    // Ends the drag sequence with the event taken from index 2, and returns no
                    // values.
                    UnityEngine.EventSystems.PointerEventData _pointEvent = (UnityEngine.EventSystems.PointerEventData)translator.GetObject(L, 2, typeof(UnityEngine.EventSystems.PointerEventData));
                    
                    gen_to_be_invoked.OnEndDrag( _pointEvent );
                    
                    
                    
                    return 0;
                }
                
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Substitute(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    DragGroup gen_to_be_invoked = (DragGroup)translator.FastGetCSObj(L, 1);
                
                    
					// Substitute's DragItem result is pushed and reported as one return value.
					DragItem gen_ret = gen_to_be_invoked.Substitute(  );
					translator.Push(L, gen_ret);
					
					
					
					return 1;
				
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_throughObject(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    // Every getter reads the owning DragGroup from index 1, the table access's object
			    // slot.
			    DragGroup gen_to_be_invoked = (DragGroup)translator.FastGetCSObj(L, 1);
			        // Reference-typed members go through translator.Push, which wraps the C# value
			        // for Lua.
			        translator.Push(L, gen_to_be_invoked.throughObject);
			    
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            // The count is returned after the try block. The catch path has already left the
            // method with the Lua error.
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_throughDir(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    DragGroup gen_to_be_invoked = (DragGroup)translator.FastGetCSObj(L, 1);
			        translator.Push(L, gen_to_be_invoked.throughDir);
			    
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_ZOrder(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    DragGroup gen_to_be_invoked = (DragGroup)translator.FastGetCSObj(L, 1);
                // ZOrder is pushed with xlua_pushinteger instead of the translator, so Lua sees a
                // plain integer.
                LuaDLL.Lua.xlua_pushinteger(L, gen_to_be_invoked.ZOrder);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_bThrough(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    DragGroup gen_to_be_invoked = (DragGroup)translator.FastGetCSObj(L, 1);
                // bThrough is pushed as a native Lua boolean.
                LuaDLL.Lua.lua_pushboolean(L, gen_to_be_invoked.bThrough);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_dragItems(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    DragGroup gen_to_be_invoked = (DragGroup)translator.FastGetCSObj(L, 1);
			        // The list object is handed to Lua through the translator like the other
			        // reference members.
			        translator.Push(L, gen_to_be_invoked.dragItems);
			    
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_dropDownArea(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    DragGroup gen_to_be_invoked = (DragGroup)translator.FastGetCSObj(L, 1);
			        translator.Push(L, gen_to_be_invoked.dropDownArea);
			    
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_onBeginDrag(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    DragGroup gen_to_be_invoked = (DragGroup)translator.FastGetCSObj(L, 1);
			        translator.Push(L, gen_to_be_invoked.onBeginDrag);
			    
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_onEndDrag(RealStatePtr L)
        {
            try {
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    DragGroup gen_to_be_invoked = (DragGroup)translator.FastGetCSObj(L, 1);
			        translator.Push(L, gen_to_be_invoked.onEndDrag);
			    
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_throughObject(RealStatePtr L)
        {
            try {
		        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    // Every setter reads the DragGroup from index 1 and the assigned value from index
			    // 2. A Lua statement such as group.throughObject = go reaches here.
			    DragGroup gen_to_be_invoked = (DragGroup)translator.FastGetCSObj(L, 1);
                
			    // The value at index 2 is converted to a GameObject before it is stored.
			    gen_to_be_invoked.throughObject = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_throughDir(RealStatePtr L)
        {
            try {
		        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    DragGroup gen_to_be_invoked = (DragGroup)translator.FastGetCSObj(L, 1);
                
			    // ThroughDir is read with translator.Get into an out variable instead of GetObject
			    // plus a cast, and is then assigned.
			    DragGroup.ThroughDir gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.throughDir = gen_value;
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_ZOrder(RealStatePtr L)
        {
            try {
		        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    DragGroup gen_to_be_invoked = (DragGroup)translator.FastGetCSObj(L, 1);
                
			    // The Lua number at index 2 is read as an integer, so group.ZOrder = 5 stores 5.
			    gen_to_be_invoked.ZOrder = LuaDLL.Lua.xlua_tointeger(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_bThrough(RealStatePtr L)
        {
            try {
		        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    DragGroup gen_to_be_invoked = (DragGroup)translator.FastGetCSObj(L, 1);
                
			    // lua_toboolean follows Lua truth rules: only nil and false give false.
			    // group.bThrough = 0 therefore stores true.
			    gen_to_be_invoked.bThrough = LuaDLL.Lua.lua_toboolean(L, 2);
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_dragItems(RealStatePtr L)
        {
            try {
		        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    DragGroup gen_to_be_invoked = (DragGroup)translator.FastGetCSObj(L, 1);
                
			    // The value must convert to List<DragItem>, the type dragItems holds.
			    gen_to_be_invoked.dragItems = (System.Collections.Generic.List<DragItem>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<DragItem>));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_dropDownArea(RealStatePtr L)
        {
            try {
		        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    DragGroup gen_to_be_invoked = (DragGroup)translator.FastGetCSObj(L, 1);
                
			    // The drop area is converted to a RectTransform from index 2.
			    gen_to_be_invoked.dropDownArea = (UnityEngine.RectTransform)translator.GetObject(L, 2, typeof(UnityEngine.RectTransform));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_onBeginDrag(RealStatePtr L)
        {
            try {
		        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    DragGroup gen_to_be_invoked = (DragGroup)translator.FastGetCSObj(L, 1);
                
			    // The event object is converted from index 2 to the nested DragGroupBeganEvent
			    // type before it is assigned.
			    gen_to_be_invoked.onBeginDrag = (DragGroup.DragGroupBeganEvent)translator.GetObject(L, 2, typeof(DragGroup.DragGroupBeganEvent));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_onEndDrag(RealStatePtr L)
        {
            try {
		        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    DragGroup gen_to_be_invoked = (DragGroup)translator.FastGetCSObj(L, 1);
                
			    // Same as the begin event, but for the nested DragGroupEndEvent type.
			    gen_to_be_invoked.onEndDrag = (DragGroup.DragGroupEndEvent)translator.GetObject(L, 2, typeof(DragGroup.DragGroupEndEvent));
            } catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
		
		
		
		
    }

    /// <summary>
    /// Lua wrapper for DragGroup.DragGroupBeganEvent. It registers no members, only a no-argument
    /// constructor, so Lua can build an event object to assign to onBeginDrag.
    /// </summary>
    public class DragGroupDragGroupBeganEventWrap 
    {
		public static void __Register(System.IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(DragGroup.DragGroupBeganEvent);
			// All object counts are zero, matching the empty registration that follows.
			Utils.BeginObjectRegister(type, L, translator, 0, 0, 0, 0);
			
			Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

            Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
            
            
			
			
			
			Utils.EndClassRegister(type, L, translator);
        }
		
		
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Exactly one stack value is required, as with the other constructors here. Any
                // argument leads to the error below.
                if(LuaDLL.Lua.lua_gettop(L) == 1)
                {
                    
                    // The new event object is pushed as the constructor's single result.
                    DragGroup.DragGroupBeganEvent gen_ret = new DragGroup.DragGroupBeganEvent();
                    translator.Push(L, gen_ret);
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaDLL.Lua.luaL_error(L, "invalid arguments to DragGroup.DragGroupBeganEvent constructor!");
        }
        
		
		
		
		
    }

    /// <summary>
    /// Lua wrapper for DragGroup.DragGroupEndEvent. It mirrors the began-event wrapper: no members
    /// and a no-argument constructor whose result can be assigned to onEndDrag.
    /// </summary>
    public class DragGroupDragGroupEndEventWrap 
    {
		public static void __Register(System.IntPtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(DragGroup.DragGroupEndEvent);
			Utils.BeginObjectRegister(type, L, translator, 0, 0, 0, 0);
			
			Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

            Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
            
            
			
			
			
			Utils.EndClassRegister(type, L, translator);
        }
		
		
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Construction runs only when the stack holds a single value.
                if(LuaDLL.Lua.lua_gettop(L) == 1)
                {
                    
                    DragGroup.DragGroupEndEvent gen_ret = new DragGroup.DragGroupEndEvent();
                    translator.Push(L, gen_ret);
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached when arguments were passed, since the stack then holds more than one value.
            return LuaDLL.Lua.luaL_error(L, "invalid arguments to DragGroup.DragGroupEndEvent constructor!");
        }
        
		
		
		
		
    }
    
}
