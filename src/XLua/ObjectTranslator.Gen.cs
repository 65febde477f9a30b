/*
 * Converts several Unity enums and four GameScene classes between C# and a Lua state. For each
 * enum, Push lazily fills a type-id field and a registry reference to a per-enum cache table, then
 * reuses or creates a 4-byte userdata keyed by the enum's int value. Get and Update compare a
 * userdata's type id against that cached field: Get unpacks the int, and Update overwrites it in
 * place. The class readers accept an existing C# object wrapped as userdata, or a Lua table read
 * field by field through other Get overloads, or nil. Any other Lua type throws.
 */
using System;
using UnityEngine;
using XLua;
using XLua.LuaDLL;
using RealStatePtr = System.IntPtr;

namespace XLua
{
    public partial class ObjectTranslator
    {
		/// <summary>
		/// Overwrites the int stored at offset 0 of the userdata at index, so every Lua reference
		/// to that same userdata sees the new value. It throws if the slot is not userdata, if its
		/// type id differs from the cached one, or if Pack fails. No new value is pushed and the
		/// stack is left unchanged.
		/// </summary>
		public void UpdateUnityEngineUIImageType(RealStatePtr L, int index, UnityEngine.UI.Image.Type val)
		{
			if (Lua.lua_type(L, index) == LuaTypes.LUA_TUSERDATA)
			{
				if (Lua.xlua_gettypeid(L, index) != UnityEngineUIImageType_TypeID)
				{
					throw new Exception("invalid userdata for UnityEngine.UI.Image.Type");
				}
				
				if (!CopyByValue.Pack(Lua.lua_touserdata(L, index), 0, (int)val))
				{
					throw new Exception("pack fail for UnityEngine.UI.Image.Type ,value=" + val);
				}
			}
			else
			{
				throw new Exception("try to update a data with lua type:" + Lua.lua_type(L, index));
			}
		}
		
		/// <summary>
		/// Pushes exactly one value for val, reusing one userdata per distinct enum value. The
		/// first call resolves the type id and the cache table. Later calls either return the
		/// cached userdata or allocate, pack and cache a new one.
		/// </summary>
		public void PushUnityEngineUIScrollRectMovementType(RealStatePtr L, UnityEngine.UI.ScrollRect.MovementType val)
		{
			// -1 marks the type id as unresolved, so this setup block runs only until the first
			// successful getTypeId call stores a real id.
			if(UnityEngineUIScrollRectMovementType_TypeID == -1)
			{
                bool _gen_out;
				// The out flag from getTypeId is not consulted here, and lookup problems are
				// reported at WARN level rather than thrown from this method.
				UnityEngineUIScrollRectMovementType_TypeID = getTypeId(L, typeof(UnityEngine.UI.ScrollRect.MovementType), out _gen_out, LOGLEVEL.WARN);
				// The reference is checked separately, so the enum table is loaded and referenced
				// at most once. luaL_ref pops the value left on top by LoadCSTable and keeps it in
				// the registry under the returned reference.
				if (UnityEngineUIScrollRectMovementType_EnumRef == -1)
				{
					Utils.LoadCSTable(L, typeof(UnityEngine.UI.ScrollRect.MovementType));
					UnityEngineUIScrollRectMovementType_EnumRef = Lua.luaL_ref(L, LuaIndexes.LUA_REGISTRYINDEX);
				}
			}
			
			// A result of 1 means the cache table already holds a userdata for this int value, so
			// nothing is allocated. For example, pushing the same value twice yields the same Lua
			// object both times.
			if (Lua.xlua_tryget_cachedud(L, (int)val, UnityEngineUIScrollRectMovementType_EnumRef) == 1)
			{
				return;
			}
			
			// Allocates a 4-byte userdata tagged with the type id, which is sizeof(int) because
			// the enum is stored as its int value at offset 0. A failed Pack throws and leaves
			// that new userdata on the stack.
			if (!CopyByValue.Pack(Lua.xlua_pushstruct(L, 4, UnityEngineUIScrollRectMovementType_TypeID), 0, (int)val))
			{
				throw new Exception("pack fail fail for UnityEngine.UI.ScrollRect.MovementType ,value=" + val);
			}
			
			// Stack trace for val = 2, starting from [ud]: getref gives [ud, cache]; pushvalue -2
			// gives [ud, cache, ud]; rawseti -2 stores cache[2] = ud and pops the copy, leaving
			// [ud, cache]; pop 1 leaves [ud] as the single pushed result.
			Lua.lua_getref(L, UnityEngineUIScrollRectMovementType_EnumRef);
			Lua.lua_pushvalue(L, -2);
			Lua.xlua_rawseti(L, -2, (int)val);
			Lua.lua_pop(L, 1);
		}
		
        /// <summary>
        /// Reads a MovementType from the slot at index without changing the stack. Userdata must
        /// carry this enum's type id and is unpacked from offset 0. Every other Lua type is passed
        /// to the caster registered for the enum type. Errors from that path come from the caster
        /// or from the cast of its result.
        /// </summary>
        public void Get(RealStatePtr L, int index, out UnityEngine.UI.ScrollRect.MovementType val)
		{
			if (Lua.lua_type(L, index) == LuaTypes.LUA_TUSERDATA)
			{
				if (Lua.xlua_gettypeid(L, index) != UnityEngineUIScrollRectMovementType_TypeID)
				{
					throw new Exception("invalid userdata for UnityEngine.UI.ScrollRect.MovementType");
				}
				// The stored value is read as int and only then cast, matching the int written by
				// Push and Update.
				int _tmp;
				if (!CopyByValue.UnPack(Lua.lua_touserdata(L, index), 0, out _tmp))
				{
					throw new Exception("unpack fail for UnityEngine.UI.ScrollRect.MovementType");
				}
				val = (UnityEngine.UI.ScrollRect.MovementType)_tmp;
			}
			else
			{
				val = (UnityEngine.UI.ScrollRect.MovementType)objectCasters.GetCaster(typeof(UnityEngine.UI.ScrollRect.MovementType))(L, index, null);
			}
		}
		
		/// <summary>
		/// Same in-place overwrite as the Image.Type updater, but guarded by the MovementType type
		/// id. Packing writes into the existing userdata, so a cached copy pushed earlier by Push
		/// for another value now holds val. The cache table key still names the old value.
		/// </summary>
		public void UpdateUnityEngineUIScrollRectMovementType(RealStatePtr L, int index, UnityEngine.UI.ScrollRect.MovementType val)
		{
			if (Lua.lua_type(L, index) == LuaTypes.LUA_TUSERDATA)
			{
				if (Lua.xlua_gettypeid(L, index) != UnityEngineUIScrollRectMovementType_TypeID)
				{
					throw new Exception("invalid userdata for UnityEngine.UI.ScrollRect.MovementType");
				}
				
				if (!CopyByValue.Pack(Lua.lua_touserdata(L, index), 0, (int)val))
				{
					throw new Exception("pack fail for UnityEngine.UI.ScrollRect.MovementType ,value=" + val);
				}
			}
			else
			{
				throw new Exception("try to update a data with lua type:" + Lua.lua_type(L, index));
			}
		}
		
		/// <summary>
		/// Same caching push as for MovementType, with TextAlignment's own type-id field and cache
		/// reference. The two enums never share a cache table because each has a separate EnumRef
		/// field.
		/// </summary>
		public void PushUnityEngineTextAlignment(RealStatePtr L, UnityEngine.TextAlignment val)
		{
			if(UnityEngineTextAlignment_TypeID == -1)
			{
                bool _gen_out;
				UnityEngineTextAlignment_TypeID = getTypeId(L, typeof(UnityEngine.TextAlignment), out _gen_out, LOGLEVEL.WARN);
				if (UnityEngineTextAlignment_EnumRef == -1)
				{
					Utils.LoadCSTable(L, typeof(UnityEngine.TextAlignment));
					UnityEngineTextAlignment_EnumRef = Lua.luaL_ref(L, LuaIndexes.LUA_REGISTRYINDEX);
				}
			}
			
			// Cache hit for this TextAlignment value, so the earlier userdata is reused and the
			// stack still gains one value.
			if (Lua.xlua_tryget_cachedud(L, (int)val, UnityEngineTextAlignment_EnumRef) == 1)
			{
				return;
			}
			
			if (!CopyByValue.Pack(Lua.xlua_pushstruct(L, 4, UnityEngineTextAlignment_TypeID), 0, (int)val))
			{
				throw new Exception("pack fail fail for UnityEngine.TextAlignment ,value=" + val);
			}
			
			Lua.lua_getref(L, UnityEngineTextAlignment_EnumRef);
			Lua.lua_pushvalue(L, -2);
			Lua.xlua_rawseti(L, -2, (int)val);
			Lua.lua_pop(L, 1);
		}
		
        /// <summary>
        /// TextAlignment reader: a userdata whose type id does not match throws instead of being
        /// passed to the caster. Only non-userdata values reach the caster.
        /// </summary>
        public void Get(RealStatePtr L, int index, out UnityEngine.TextAlignment val)
		{
			if (Lua.lua_type(L, index) == LuaTypes.LUA_TUSERDATA)
			{
				if (Lua.xlua_gettypeid(L, index) != UnityEngineTextAlignment_TypeID)
				{
					throw new Exception("invalid userdata for UnityEngine.TextAlignment");
				}
				int _tmp;
				if (!CopyByValue.UnPack(Lua.lua_touserdata(L, index), 0, out _tmp))
				{
					throw new Exception("unpack fail for UnityEngine.TextAlignment");
				}
				val = (UnityEngine.TextAlignment)_tmp;
			}
			else
			{
				val = (UnityEngine.TextAlignment)objectCasters.GetCaster(typeof(UnityEngine.TextAlignment))(L, index, null);
			}
		}
		
		/// <summary>
		/// Overwrites a TextAlignment userdata in place. Passing a number or table throws, because
		/// only userdata has storage to write into.
		/// </summary>
		public void UpdateUnityEngineTextAlignment(RealStatePtr L, int index, UnityEngine.TextAlignment val)
		{
			if (Lua.lua_type(L, index) == LuaTypes.LUA_TUSERDATA)
			{
				if (Lua.xlua_gettypeid(L, index) != UnityEngineTextAlignment_TypeID)
				{
					throw new Exception("invalid userdata for UnityEngine.TextAlignment");
				}
				
				if (!CopyByValue.Pack(Lua.lua_touserdata(L, index), 0, (int)val))
				{
					throw new Exception("pack fail for UnityEngine.TextAlignment ,value=" + val);
				}
			}
			else
			{
				throw new Exception("try to update a data with lua type:" + Lua.lua_type(L, index));
			}
		}
		
		/// <summary>
		/// Caching push for HorizontalWrapMode. The first call resolves the type id and registers
		/// the enum's cache table, and each value gets at most one cached userdata.
		/// </summary>
		public void PushUnityEngineHorizontalWrapMode(RealStatePtr L, UnityEngine.HorizontalWrapMode val)
		{
			if(UnityEngineHorizontalWrapMode_TypeID == -1)
			{
                bool _gen_out;
				UnityEngineHorizontalWrapMode_TypeID = getTypeId(L, typeof(UnityEngine.HorizontalWrapMode), out _gen_out, LOGLEVEL.WARN);
				if (UnityEngineHorizontalWrapMode_EnumRef == -1)
				{
					Utils.LoadCSTable(L, typeof(UnityEngine.HorizontalWrapMode));
					UnityEngineHorizontalWrapMode_EnumRef = Lua.luaL_ref(L, LuaIndexes.LUA_REGISTRYINDEX);
				}
			}
			
			if (Lua.xlua_tryget_cachedud(L, (int)val, UnityEngineHorizontalWrapMode_EnumRef) == 1)
			{
				return;
			}
			
			// New 4-byte userdata for a HorizontalWrapMode value not yet in the cache table. It is
			// stored there by the four calls that follow.
			if (!CopyByValue.Pack(Lua.xlua_pushstruct(L, 4, UnityEngineHorizontalWrapMode_TypeID), 0, (int)val))
			{
				throw new Exception("pack fail fail for UnityEngine.HorizontalWrapMode ,value=" + val);
			}
			
			Lua.lua_getref(L, UnityEngineHorizontalWrapMode_EnumRef);
			Lua.lua_pushvalue(L, -2);
			Lua.xlua_rawseti(L, -2, (int)val);
			Lua.lua_pop(L, 1);
		}
		
        /// <summary>
        /// HorizontalWrapMode reader with the same two paths: unpacking from checked userdata, or
        /// the registered caster for any other Lua type.
        /// </summary>
        public void Get(RealStatePtr L, int index, out UnityEngine.HorizontalWrapMode val)
		{
			if (Lua.lua_type(L, index) == LuaTypes.LUA_TUSERDATA)
			{
				if (Lua.xlua_gettypeid(L, index) != UnityEngineHorizontalWrapMode_TypeID)
				{
					throw new Exception("invalid userdata for UnityEngine.HorizontalWrapMode");
				}
				int _tmp;
				if (!CopyByValue.UnPack(Lua.lua_touserdata(L, index), 0, out _tmp))
				{
					throw new Exception("unpack fail for UnityEngine.HorizontalWrapMode");
				}
				val = (UnityEngine.HorizontalWrapMode)_tmp;
			}
			else
			{
				val = (UnityEngine.HorizontalWrapMode)objectCasters.GetCaster(typeof(UnityEngine.HorizontalWrapMode))(L, index, null);
			}
		}
		
		/// <summary>
		/// In-place update of a HorizontalWrapMode userdata after checking its Lua type and type
		/// id.
		/// </summary>
		public void UpdateUnityEngineHorizontalWrapMode(RealStatePtr L, int index, UnityEngine.HorizontalWrapMode val)
		{
			if (Lua.lua_type(L, index) == LuaTypes.LUA_TUSERDATA)
			{
				if (Lua.xlua_gettypeid(L, index) != UnityEngineHorizontalWrapMode_TypeID)
				{
					throw new Exception("invalid userdata for UnityEngine.HorizontalWrapMode");
				}
				
				if (!CopyByValue.Pack(Lua.lua_touserdata(L, index), 0, (int)val))
				{
					throw new Exception("pack fail for UnityEngine.HorizontalWrapMode ,value=" + val);
				}
			}
			else
			{
				throw new Exception("try to update a data with lua type:" + Lua.lua_type(L, index));
			}
		}
		
		/// <summary>
		/// Caching push for VerticalWrapMode, keyed by the enum's int value in its own
		/// registry-held table.
		/// </summary>
		public void PushUnityEngineVerticalWrapMode(RealStatePtr L, UnityEngine.VerticalWrapMode val)
		{
			if(UnityEngineVerticalWrapMode_TypeID == -1)
			{
                bool _gen_out;
				UnityEngineVerticalWrapMode_TypeID = getTypeId(L, typeof(UnityEngine.VerticalWrapMode), out _gen_out, LOGLEVEL.WARN);
				if (UnityEngineVerticalWrapMode_EnumRef == -1)
				{
					Utils.LoadCSTable(L, typeof(UnityEngine.VerticalWrapMode));
					UnityEngineVerticalWrapMode_EnumRef = Lua.luaL_ref(L, LuaIndexes.LUA_REGISTRYINDEX);
				}
			}
			
			// Hit in the VerticalWrapMode cache table, so the stored userdata is reused.
			if (Lua.xlua_tryget_cachedud(L, (int)val, UnityEngineVerticalWrapMode_EnumRef) == 1)
			{
				return;
			}
			
			if (!CopyByValue.Pack(Lua.xlua_pushstruct(L, 4, UnityEngineVerticalWrapMode_TypeID), 0, (int)val))
			{
				throw new Exception("pack fail fail for UnityEngine.VerticalWrapMode ,value=" + val);
			}
			
			Lua.lua_getref(L, UnityEngineVerticalWrapMode_EnumRef);
			Lua.lua_pushvalue(L, -2);
			Lua.xlua_rawseti(L, -2, (int)val);
			Lua.lua_pop(L, 1);
		}
		
        /// <summary>
        /// VerticalWrapMode reader, which unpacks checked userdata or defers to the caster
        /// registered for the type.
        /// </summary>
        public void Get(RealStatePtr L, int index, out UnityEngine.VerticalWrapMode val)
		{
			if (Lua.lua_type(L, index) == LuaTypes.LUA_TUSERDATA)
			{
				if (Lua.xlua_gettypeid(L, index) != UnityEngineVerticalWrapMode_TypeID)
				{
					throw new Exception("invalid userdata for UnityEngine.VerticalWrapMode");
				}
				int _tmp;
				if (!CopyByValue.UnPack(Lua.lua_touserdata(L, index), 0, out _tmp))
				{
					throw new Exception("unpack fail for UnityEngine.VerticalWrapMode");
				}
				val = (UnityEngine.VerticalWrapMode)_tmp;
			}
			else
			{
				val = (UnityEngine.VerticalWrapMode)objectCasters.GetCaster(typeof(UnityEngine.VerticalWrapMode))(L, index, null);
			}
		}
		
		/// <summary>
		/// In-place update of a VerticalWrapMode userdata. It throws on a type-id mismatch, on any
		/// non-userdata slot, or when Pack reports failure.
		/// </summary>
		public void UpdateUnityEngineVerticalWrapMode(RealStatePtr L, int index, UnityEngine.VerticalWrapMode val)
		{
			if (Lua.lua_type(L, index) == LuaTypes.LUA_TUSERDATA)
			{
				if (Lua.xlua_gettypeid(L, index) != UnityEngineVerticalWrapMode_TypeID)
				{
					throw new Exception("invalid userdata for UnityEngine.VerticalWrapMode");
				}
				
				if (!CopyByValue.Pack(Lua.lua_touserdata(L, index), 0, (int)val))
				{
					throw new Exception("pack fail for UnityEngine.VerticalWrapMode ,value=" + val);
				}
			}
			else
			{
				throw new Exception("try to update a data with lua type:" + Lua.lua_type(L, index));
			}
		}
		
		/// <summary>
		/// Caching push for LocationServiceStatus, following the same setup, lookup, allocate and
		/// store order as the other enum pushers.
		/// </summary>
		public void PushUnityEngineLocationServiceStatus(RealStatePtr L, UnityEngine.LocationServiceStatus val)
		{
			if(UnityEngineLocationServiceStatus_TypeID == -1)
			{
                bool _gen_out;
				UnityEngineLocationServiceStatus_TypeID = getTypeId(L, typeof(UnityEngine.LocationServiceStatus), out _gen_out, LOGLEVEL.WARN);
				if (UnityEngineLocationServiceStatus_EnumRef == -1)
				{
					Utils.LoadCSTable(L, typeof(UnityEngine.LocationServiceStatus));
					UnityEngineLocationServiceStatus_EnumRef = Lua.luaL_ref(L, LuaIndexes.LUA_REGISTRYINDEX);
				}
			}
			
			if (Lua.xlua_tryget_cachedud(L, (int)val, UnityEngineLocationServiceStatus_EnumRef) == 1)
			{
				return;
			}
			
			// Allocates and packs a LocationServiceStatus userdata when the cache lookup misses.
			if (!CopyByValue.Pack(Lua.xlua_pushstruct(L, 4, UnityEngineLocationServiceStatus_TypeID), 0, (int)val))
			{
				throw new Exception("pack fail fail for UnityEngine.LocationServiceStatus ,value=" + val);
			}
			
			Lua.lua_getref(L, UnityEngineLocationServiceStatus_EnumRef);
			Lua.lua_pushvalue(L, -2);
			Lua.xlua_rawseti(L, -2, (int)val);
			Lua.lua_pop(L, 1);
		}
		
        /// <summary>
        /// LocationServiceStatus reader, which unpacks checked userdata or uses the caster for this
        /// enum type.
        /// </summary>
        public void Get(RealStatePtr L, int index, out UnityEngine.LocationServiceStatus val)
		{
			if (Lua.lua_type(L, index) == LuaTypes.LUA_TUSERDATA)
			{
				if (Lua.xlua_gettypeid(L, index) != UnityEngineLocationServiceStatus_TypeID)
				{
					throw new Exception("invalid userdata for UnityEngine.LocationServiceStatus");
				}
				int _tmp;
				if (!CopyByValue.UnPack(Lua.lua_touserdata(L, index), 0, out _tmp))
				{
					throw new Exception("unpack fail for UnityEngine.LocationServiceStatus");
				}
				val = (UnityEngine.LocationServiceStatus)_tmp;
			}
			else
			{
				val = (UnityEngine.LocationServiceStatus)objectCasters.GetCaster(typeof(UnityEngine.LocationServiceStatus))(L, index, null);
			}
		}
		
		/// <summary>
		/// In-place update of a LocationServiceStatus userdata, with no push and no change to the
		/// stack.
		/// </summary>
		public void UpdateUnityEngineLocationServiceStatus(RealStatePtr L, int index, UnityEngine.LocationServiceStatus val)
		{
			if (Lua.lua_type(L, index) == LuaTypes.LUA_TUSERDATA)
			{
				if (Lua.xlua_gettypeid(L, index) != UnityEngineLocationServiceStatus_TypeID)
				{
					throw new Exception("invalid userdata for UnityEngine.LocationServiceStatus");
				}
				
				if (!CopyByValue.Pack(Lua.lua_touserdata(L, index), 0, (int)val))
				{
					throw new Exception("pack fail for UnityEngine.LocationServiceStatus ,value=" + val);
				}
			}
			else
			{
				throw new Exception("try to update a data with lua type:" + Lua.lua_type(L, index));
			}
		}
		
		/// <summary>
		/// Builds or fetches an ArmyMarchInfo from the slot at index. Userdata is returned as the
		/// existing C# object. A table produces a new instance filled from six named fields. Nil or
		/// none yields null, and any other Lua type throws.
		/// </summary>
		public void Get(RealStatePtr L, int index, out GameScene.ArmyMarchInfo val)
		{
			LuaTypes lua_type = Lua.lua_type(L, index);
			if (lua_type == LuaTypes.LUA_TUSERDATA)
			{
				// Returns the object already held by the userdata rather than a copy. If it holds
				// a different C# type, the cast throws InvalidCastException.
				val = (GameScene.ArmyMarchInfo)FastGetCSObj(L, index);
			}
            else if (lua_type == LuaTypes.LUA_TTABLE)
            {
				// Fields missing from the table keep the defaults from the parameterless
				// constructor.
				val = new GameScene.ArmyMarchInfo();
				
				// top is taken before any field is loaded. Each LoadField then leaves its value at
				// top + 1, and the pop after each field restores the stack to top.
				int top = Lua.lua_gettop(L);
				// The pop sits outside the if, so the stack stays balanced only while LoadField
				// leaves exactly one value whether it returns true or false.
				if (Utils.LoadField(L, index, "start_pos"))
				{
					// Each field is filled through the Get overload chosen by that field's C#
					// type, so nested values follow their own conversion rules.
					Get(L, top + 1, out val.start_pos);
				}
				Lua.lua_pop(L, 1);
				
				if (Utils.LoadField(L, index, "destination_pos"))
				{
					Get(L, top + 1, out val.destination_pos);
				}
				Lua.lua_pop(L, 1);
				
				if (Utils.LoadField(L, index, "path"))
				{
					Get(L, top + 1, out val.path);
				}
				Lua.lua_pop(L, 1);
				
				if (Utils.LoadField(L, index, "back_size"))
				{
					Get(L, top + 1, out val.back_size);
				}
				Lua.lua_pop(L, 1);
				
				if (Utils.LoadField(L, index, "path_total_size"))
				{
					Get(L, top + 1, out val.path_total_size);
				}
				Lua.lua_pop(L, 1);
				
				if (Utils.LoadField(L, index, "path_start_index"))
				{
					Get(L, top + 1, out val.path_start_index);
				}
				Lua.lua_pop(L, 1);
				
			}
            else if (lua_type ==  LuaTypes.LUA_TNIL || lua_type ==  LuaTypes.LUA_TNONE)
            {
				// Both nil and a missing argument slot map to null instead of throwing.
				val = null;
			}
			else
			{
			 	// Numbers, strings, booleans and functions cannot be converted and end up here.
			 	throw new Exception("can not cast " + Lua.lua_type(L, index) + " to " + typeof(GameScene.ArmyMarchInfo));
			}
		}
		
		/// <summary>
		/// ArmyGeneralInfo reader with the same userdata, table and nil handling. In the table case
		/// it reads six fields, from speed to injured_end_time.
		/// </summary>
		public void Get(RealStatePtr L, int index, out GameScene.ArmyGeneralInfo val)
		{
			LuaTypes lua_type = Lua.lua_type(L, index);
			if (lua_type == LuaTypes.LUA_TUSERDATA)
			{
				// Returns the wrapped ArmyGeneralInfo itself, so later changes to it are visible
				// to Lua through the same userdata.
				val = (GameScene.ArmyGeneralInfo)FastGetCSObj(L, index);
			}
            else if (lua_type == LuaTypes.LUA_TTABLE)
            {
				val = new GameScene.ArmyGeneralInfo();
				
				// Every field below loads to top + 1 and is popped before the next one, so no
				// field reads another field's value by mistake.
				int top = Lua.lua_gettop(L);
				if (Utils.LoadField(L, index, "speed"))
				{
					Get(L, top + 1, out val.speed);
				}
				Lua.lua_pop(L, 1);
				
				if (Utils.LoadField(L, index, "strength"))
				{
					Get(L, top + 1, out val.strength);
				}
				Lua.lua_pop(L, 1);
				
				if (Utils.LoadField(L, index, "cards"))
				{
					Get(L, top + 1, out val.cards);
				}
				Lua.lua_pop(L, 1);
				
				if (Utils.LoadField(L, index, "soldiers"))
				{
					Get(L, top + 1, out val.soldiers);
				}
				Lua.lua_pop(L, 1);
				
				if (Utils.LoadField(L, index, "wsoliders"))
				{
					Get(L, top + 1, out val.wsoliders);
				}
				Lua.lua_pop(L, 1);
				
				if (Utils.LoadField(L, index, "injured_end_time"))
				{
					Get(L, top + 1, out val.injured_end_time);
				}
				Lua.lua_pop(L, 1);
				
			}
            else if (lua_type ==  LuaTypes.LUA_TNIL || lua_type ==  LuaTypes.LUA_TNONE)
            {
				val = null;
			}
			else
			{
			 	throw new Exception("can not cast " + Lua.lua_type(L, index) + " to " + typeof(GameScene.ArmyGeneralInfo));
			}
		}
		
		/// <summary>
		/// ArmyPlayerInfo reader. A table fills 22 named fields in order, each through the overload
		/// for its type, and absent keys leave defaults. Other inputs follow the same rules as
		/// ArmyMarchInfo.
		/// </summary>
		public void Get(RealStatePtr L, int index, out GameScene.ArmyPlayerInfo val)
		{
			LuaTypes lua_type = Lua.lua_type(L, index);
			if (lua_type == LuaTypes.LUA_TUSERDATA)
			{
				val = (GameScene.ArmyPlayerInfo)FastGetCSObj(L, index);
			}
            else if (lua_type == LuaTypes.LUA_TTABLE)
            {
				val = new GameScene.ArmyPlayerInfo();
				
				// The same top + 1 slot is reused for all 22 fields because each value is popped
				// before the next load. A maintainer adding a field must keep the unconditional
				// pop.
				int top = Lua.lua_gettop(L);
				if (Utils.LoadField(L, index, "uid"))
				{
					Get(L, top + 1, out val.uid);
				}
				Lua.lua_pop(L, 1);
				
				if (Utils.LoadField(L, index, "name"))
				{
					Get(L, top + 1, out val.name);
				}
				Lua.lua_pop(L, 1);
				
				if (Utils.LoadField(L, index, "speed"))
				{
					Get(L, top + 1, out val.speed);
				}
				Lua.lua_pop(L, 1);
				
				if (Utils.LoadField(L, index, "strength"))
				{
					Get(L, top + 1, out val.strength);
				}
				Lua.lua_pop(L, 1);
				
				if (Utils.LoadField(L, index, "max_strength"))
				{
					Get(L, top + 1, out val.max_strength);
				}
				Lua.lua_pop(L, 1);
				
				if (Utils.LoadField(L, index, "card_lv"))
				{
					Get(L, top + 1, out val.card_lv);
				}
				Lua.lua_pop(L, 1);
				
				if (Utils.LoadField(L, index, "is_awake"))
				{
					Get(L, top + 1, out val.is_awake);
				}
				Lua.lua_pop(L, 1);
				
				if (Utils.LoadField(L, index, "book_num"))
				{
					Get(L, top + 1, out val.book_num);
				}
				Lua.lua_pop(L, 1);
				
				if (Utils.LoadField(L, index, "cards"))
				{
					Get(L, top + 1, out val.cards);
				}
				Lua.lua_pop(L, 1);
				
				if (Utils.LoadField(L, index, "soldiers"))
				{
					Get(L, top + 1, out val.soldiers);
				}
				Lua.lua_pop(L, 1);
				
				if (Utils.LoadField(L, index, "wsoliders"))
				{
					Get(L, top + 1, out val.wsoliders);
				}
				Lua.lua_pop(L, 1);
				
				if (Utils.LoadField(L, index, "morale"))
				{
					Get(L, top + 1, out val.morale);
				}
				Lua.lua_pop(L, 1);
				
				if (Utils.LoadField(L, index, "max_morale"))
				{
					Get(L, top + 1, out val.max_morale);
				}
				Lua.lua_pop(L, 1);
				
				if (Utils.LoadField(L, index, "army_number"))
				{
					Get(L, top + 1, out val.army_number);
				}
				Lua.lua_pop(L, 1);
				
				if (Utils.LoadField(L, index, "army_uid"))
				{
					Get(L, top + 1, out val.army_uid);
				}
				Lua.lua_pop(L, 1);
				
				if (Utils.LoadField(L, index, "status"))
				{
					Get(L, top + 1, out val.status);
				}
				Lua.lua_pop(L, 1);
				
				if (Utils.LoadField(L, index, "attack_val"))
				{
					Get(L, top + 1, out val.attack_val);
				}
				Lua.lua_pop(L, 1);
				
				if (Utils.LoadField(L, index, "army_type"))
				{
					Get(L, top + 1, out val.army_type);
				}
				Lua.lua_pop(L, 1);
				
				if (Utils.LoadField(L, index, "general_star"))
				{
					Get(L, top + 1, out val.general_star);
				}
				Lua.lua_pop(L, 1);
				
				if (Utils.LoadField(L, index, "total_soldiers"))
				{
					Get(L, top + 1, out val.total_soldiers);
				}
				Lua.lua_pop(L, 1);
				
				if (Utils.LoadField(L, index, "injured_end_time"))
				{
					Get(L, top + 1, out val.injured_end_time);
				}
				Lua.lua_pop(L, 1);
				
				if (Utils.LoadField(L, index, "first_strength_time"))
				{
					Get(L, top + 1, out val.first_strength_time);
				}
				Lua.lua_pop(L, 1);
				
			}
            else if (lua_type ==  LuaTypes.LUA_TNIL || lua_type ==  LuaTypes.LUA_TNONE)
            {
				val = null;
			}
			else
			{
			 	throw new Exception("can not cast " + Lua.lua_type(L, index) + " to " + typeof(GameScene.ArmyPlayerInfo));
			}
		}
		
		/// <summary>
		/// ArmyGroupInfo reader, which fills player and max_army_num from a table. The player field
		/// is converted by the Get overload matching its declared type.
		/// </summary>
		public void Get(RealStatePtr L, int index, out GameScene.ArmyGroupInfo val)
		{
			LuaTypes lua_type = Lua.lua_type(L, index);
			if (lua_type == LuaTypes.LUA_TUSERDATA)
			{
				val = (GameScene.ArmyGroupInfo)FastGetCSObj(L, index);
			}
            else if (lua_type == LuaTypes.LUA_TTABLE)
            {
				// The new instance keeps constructor defaults for whichever of the two fields the
				// table lacks.
				val = new GameScene.ArmyGroupInfo();
				
				int top = Lua.lua_gettop(L);
				if (Utils.LoadField(L, index, "player"))
				{
					Get(L, top + 1, out val.player);
				}
				Lua.lua_pop(L, 1);
				
				if (Utils.LoadField(L, index, "max_army_num"))
				{
					Get(L, top + 1, out val.max_army_num);
				}
				Lua.lua_pop(L, 1);
				
			}
            else if (lua_type ==  LuaTypes.LUA_TNIL || lua_type ==  LuaTypes.LUA_TNONE)
            {
				val = null;
			}
			else
			{
			 	throw new Exception("can not cast " + Lua.lua_type(L, index) + " to " + typeof(GameScene.ArmyGroupInfo));
			}
		}
		
    }
}
