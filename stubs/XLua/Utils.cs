// Stand-in for xLua's Utils.cs: the registration helpers the generated wraps call (the stack
// layout of Begin/End*Register is xLua's), LoadField and LoadCSTable.
using System;
using XLua.LuaDLL;

namespace XLua
{
    public static partial class Utils
    {
        public const int METHOD_IDX = -3;
        public const int GETTER_IDX = -2;
        public const int SETTER_IDX = -1;

        public const int CLS_IDX = -4;
        public const int CLS_GETTER_IDX = -2;
        public const int CLS_SETTER_IDX = -1;

        static void PushTableOrNil(IntPtr L, int count)
        {
            if (count > 0) Lua.lua_createtable(L, 0, count);
            else Lua.lua_pushnil(L);
        }

        /// <summary>Leaves meta(-4), methods(-3), getters(-2), setters(-1); a count of 0 gives nil.</summary>
        public static void BeginObjectRegister(Type type, IntPtr L, ObjectTranslator translator, int meta_count, int method_count,
            int getter_count, int setter_count, int type_id = -1)
        {
            translator.NewObjectMeta(L, type);
            PushTableOrNil(L, method_count);
            PushTableOrNil(L, getter_count);
            PushTableOrNil(L, setter_count);
        }

        /// <summary>__index: methods, then getters, then the members of the runtime type by reflection.</summary>
        public static void EndObjectRegister(Type type, IntPtr L, ObjectTranslator translator, lua_CSFunction csIndexer,
            lua_CSFunction csNewIndexer, Type base_type, lua_CSFunction arrayIndexer, lua_CSFunction arrayNewIndexer)
        {
            int top = Lua.lua_gettop(L);
            int meta = top - 3, methods = top - 2, getters = top - 1, setters = top;

            Lua.lua_pushstring(L, "__index");
            Lua.lua_pushvalue(L, methods);
            Lua.lua_pushvalue(L, getters);
            // csIndexer, csNewIndexer, base_type and both array indexers are ignored in this stub,
            // which falls back to reflection instead. xLua's EndObjectRegister builds them into
            // __index and __newindex.
            translator.PushCSFunction(L, translator.ObjIndexFallback);
            Lua.xlua_gen_obj_indexer(L);
            Lua.lua_rawset(L, meta);

            Lua.lua_pushstring(L, "__newindex");
            Lua.lua_pushvalue(L, setters);
            translator.PushCSFunction(L, translator.ObjNewIndexFallback);
            Lua.xlua_gen_obj_newindexer(L);
            Lua.lua_rawset(L, meta);

            Lua.lua_settop(L, top - 4);
        }

        /// <summary>Leaves cls(-4), cls meta(-3), getters(-2), setters(-1); the creator becomes __call.</summary>
        public static void BeginClassRegister(Type type, IntPtr L, lua_CSFunction creator, int class_field_count,
            int static_getter_count, int static_setter_count)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            Lua.lua_createtable(L, 0, class_field_count);
            Lua.lua_pushstring(L, "UnderlyingSystemType");
            translator.Push(L, (object)type);
            Lua.lua_rawset(L, -3);
            Lua.lua_pushvalue(L, -1);
            translator.RegisterClassRef(type, Lua.luaL_ref(L, LuaIndexes.LUA_REGISTRYINDEX));

            Lua.lua_newtable(L);
            Lua.lua_pushstring(L, "__call");
            // With a null creator this stub still sets __call, to a reflection constructor. xLua's
            // BeginClassRegister leaves __call unset then, so calling the class table fails.
            if (creator != null) translator.PushCSFunction(L, creator);
            else translator.PushCSFunction(L, L2 => translator.Construct(L2, type));
            Lua.lua_rawset(L, -3);

            PushTableOrNil(L, static_getter_count);
            PushTableOrNil(L, static_setter_count);
        }

        public static void EndClassRegister(Type type, IntPtr L, ObjectTranslator translator)
        {
            int top = Lua.lua_gettop(L);
            int cls = top - 3, meta = top - 2, getters = top - 1, setters = top;

            Lua.lua_pushstring(L, "__index");
            Lua.lua_pushvalue(L, getters);
            translator.PushCSFunction(L, L2 => translator.ClsIndexFallback(L2, type));
            Lua.xlua_gen_cls_indexer(L);
            Lua.lua_rawset(L, meta);

            Lua.lua_pushstring(L, "__newindex");
            Lua.lua_pushvalue(L, setters);
            translator.PushCSFunction(L, L2 => translator.ClsNewIndexFallback(L2, type));
            Lua.xlua_gen_cls_newindexer(L);
            Lua.lua_rawset(L, meta);

            Lua.lua_pushvalue(L, meta);
            Lua.lua_setmetatable(L, cls);

            translator.FinishClass(L, type, cls);
            Lua.lua_settop(L, top - 4);
        }

        public static void RegisterFunc(IntPtr L, int idx, string name, lua_CSFunction func)
        {
            idx = Lua.lua_absindex(L, idx);
            Lua.lua_pushstring(L, name);
            ObjectTranslatorPool.Instance.Find(L).PushCSFunction(L, func);
            Lua.lua_rawset(L, idx);
        }

        public static void RegisterObject(IntPtr L, ObjectTranslator translator, int idx, string name, object obj)
        {
            idx = Lua.lua_absindex(L, idx);
            Lua.lua_pushstring(L, name);
            translator.Push(L, obj);
            Lua.lua_rawset(L, idx);
        }

        /// <summary>Pushes t[field] (raw) and returns whether it is not nil; always pushes one value.</summary>
        public static bool LoadField(IntPtr L, int idx, string field_name)
        {
            idx = Lua.lua_absindex(L, idx);
            Lua.lua_pushstring(L, field_name);
            Lua.lua_rawget(L, idx);
            return !Lua.lua_isnil(L, -1);
        }

        /// <summary>Pushes the class table of the type (CS.&lt;ns&gt;.&lt;Type&gt;).</summary>
        public static void LoadCSTable(IntPtr L, Type type)
        {
            ObjectTranslatorPool.Instance.Find(L).PushClassTable(L, type);
        }
    }

    /// <summary>Stand-in for xLua's CopyByValue: values inside a struct userdata {fake_id, len, data}.</summary>
    public static partial class CopyByValue
    {
        static readonly int dataOffset = Lua.xlua_struct_data_offset();

        public static bool Pack(IntPtr buff, int offset, int field)
        {
            if (buff == IntPtr.Zero || offset + 4 > System.Runtime.InteropServices.Marshal.ReadInt32(buff, 4)) return false;
            System.Runtime.InteropServices.Marshal.WriteInt32(buff, dataOffset + offset, field);
            return true;
        }

        public static bool UnPack(IntPtr buff, int offset, out int field)
        {
            field = 0;
            if (buff == IntPtr.Zero || offset + 4 > System.Runtime.InteropServices.Marshal.ReadInt32(buff, 4)) return false;
            field = System.Runtime.InteropServices.Marshal.ReadInt32(buff, dataOffset + offset);
            return true;
        }
    }
}
