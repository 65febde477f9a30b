/*
 * Stores typed values in flat serialized arrays on a GameObject and copies them into Lua tables at
 * runtime. Each RuntimeProperty carries a key and a packed int whose bits give a value kind, a
 * start index into the array for that kind, and an element count. SetPropertyRuntime decodes every
 * entry and writes either a scalar or a new 1-based Lua array into the target table. The instance
 * and static wrappers only find the component and pick or create the table, using the shared
 * LuaEnvironment instance to create new tables.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;
using XLua;

/* 运行时持有一些必须可以序列化的字段 */
public class BehaviourData : MonoBehaviour
{
    [SerializeField] private string structureName = "";
    
    /// <summary>
    /// Each entry's key says where its value goes in the Lua table, and its type field is packed as
    /// the constants below describe.
    /// </summary>
    [SerializeField][HideInInspector] private RuntimeProperty[] propertys;
    [SerializeField][HideInInspector] private int[] integers;
    [SerializeField][HideInInspector] private float[] decimals;
    [SerializeField][HideInInspector] private string[] strings;
    [SerializeField][HideInInspector] private UnityEngine.Object[] objects;

    /// <summary>
    /// Packed layout: bits 8-15 hold the kind, bits 16-30 the start index and bits 0-7 the count,
    /// so a count above 255 or an index above 32767 cannot be encoded.
    /// </summary>
    public const int TYPE_FLAG = 0xFF00;
    public const int TYPE_MOVE_BYTE = 8;
    public const int INDEX_FLAG = 0x7FFF0000;
    public const int INDEX_MOVE_BYTE = 16;
    public const int COUNT_FLAG = 0xFF;

    /*
     修改运行时字段数据
     */
    public void SetProperty(XLua.LuaTable table)
    {
        // Writes into the caller's table, so any existing keys at the same paths are overwritten.
        SetPropertyRuntime(this, table);
    }

    public LuaTable GetProperties()
    {
        // Builds a fresh table on each call, so each caller gets its own table of the values.
        LuaTable table = LuaEnvironment.Instance().LuaEnv.NewTable();
        SetPropertyRuntime(this, table);
        return table;
    }


    public int GetPropertyCot()
    {
        if (null != propertys)
        {
            return propertys.Length;
        }

        return 0;
    }


    /// <summary>
    /// Shifts bind tighter than the ORs, so each field lands in its own bits. Example: type 2, idx
    /// 3, cot 4 gives 0x200 | 0x30000 | 4 = 0x30204, and decoding masks back 2, 3 and 4. Nothing is
    /// masked here, so a type or count above 255 spills into the neighbouring field.
    /// </summary>
    public static int GetPropertyType(int type, int idx, int cot)
    {
        return 0000 | type << TYPE_MOVE_BYTE | idx << INDEX_MOVE_BYTE | cot;
    }

    public static void SetPropertyBy(Component component, XLua.LuaTable propertyTable)
    {
        // Accepts the BehaviourData itself or any component on the same object; if none is found
        // the call does nothing.
        BehaviourData dt = component is BehaviourData ? (BehaviourData)component : component.GetComponent<BehaviourData>();
        if (ReferenceEquals(dt, null)) return;
        dt.SetProperty(propertyTable);
    }

    public static void SetPropertyBy(GameObject go, XLua.LuaTable propertyTable)
    {
        var data = go.GetComponent<BehaviourData>();
        if(data != null)
            SetPropertyRuntime(data, propertyTable);
    }

    public static LuaTable GetLuaTable(GameObject go)
    {
        var data = go.GetComponent<BehaviourData>();
        // Unity's bool conversion treats a missing component as false, so the result is null
        // rather than an empty table.
        if (data)
        {
            LuaTable table = LuaEnvironment.Instance().LuaEnv.NewTable();
            SetPropertyRuntime(data, table);
            return table;
        }

        return null;
    }

    public static LuaTable GetLuaTable(Component component)
    {
        BehaviourData dt = component is BehaviourData ? (BehaviourData)component :component.GetComponent<BehaviourData>();
        if (dt)
        {
            LuaTable table = LuaEnvironment.Instance().LuaEnv.NewTable();
            SetPropertyRuntime(dt, table);
            return table;
        }

        return null;
    }

    public static void SetPropertyRuntime(BehaviourData behaviour, LuaTable propertyTable)
    {
        // A null target table makes the whole call a no-op.
        if (propertyTable != null)
        {
            int type;
            int idx;
            int count;

            foreach (var pty in behaviour.propertys)
            {
                // Kind and start index are read for every entry; the count is decoded only for the
                // array kinds.
                type = (pty.type & TYPE_FLAG) >> TYPE_MOVE_BYTE;
                idx = (pty.type & INDEX_FLAG) >> INDEX_MOVE_BYTE;

                if (type == (int)DynamicEnum.OBJECT)
                {
                    //object 
                    var o = behaviour.objects[idx];
                    // A missing or destroyed object leaves the key unset rather than writing nil.
                    if (o)
                    {
                        propertyTable.SetInPath(pty.key, o);
                    }
                }
                else if (type == (int)DynamicEnum.OBJECT_ARRAY)
                {
                    //object 
                    count = pty.type & COUNT_FLAG;
                    var oTable = LuaEnvironment.Instance().LuaEnv.NewTable();
                    // Elements come from objects[idx] through objects[idx+count-1] and land at Lua
                    // keys 1..count. Empty slots are skipped, so the Lua array can have holes.
                    // Example: idx 5, count 3 reads objects 5, 6 and 7 into keys 1, 2 and 3.
                    for (int i = 0; i < count; i++)
                    {
                        var o = behaviour.objects[idx + i];
                        if (o)
                        {
                            oTable.Set(i + 1, o);
                        }
                    }

                    // The array table is written even when count is zero or every slot was empty,
                    // so the key always exists for this kind.
                    propertyTable.SetInPath(pty.key, oTable);
                }
                else if (type == (int)DynamicEnum.INTEGER)
                {
                    //int
                    var it = behaviour.integers[idx];
                    propertyTable.SetInPath(pty.key, it);
                }
                else if (type == (int)DynamicEnum.INTEGER_ARRAY)
                {
                    //int
                    count = pty.type & COUNT_FLAG;
                    var intTable = LuaEnvironment.Instance().LuaEnv.NewTable();
                    // Integer arrays copy every slot, zeros included, with no skipping.
                    for (int i = 0; i < count; i++)
                    {
                        var value = behaviour.integers[idx + i];
                        intTable.Set(i + 1, value);
                    }

                    propertyTable.SetInPath(pty.key, intTable);
                }
                else if (type == (int)DynamicEnum.DECIMAL)
                {
                    //float 
                    var it = behaviour.decimals[idx];
                    // The float is widened to double, which is the number type Lua receives.
                    propertyTable.SetInPath<double>(pty.key, it);
                }
                else if (type == (int)DynamicEnum.DECIMAL_ARRAY)
                {
                    //float 
                    count = pty.type & COUNT_FLAG;
                    var floatTable = LuaEnvironment.Instance().LuaEnv.NewTable();
                    for (int i = 0; i < count; i++)
                    {
                        var value = behaviour.decimals[idx + i];
                        // The explicit int and double type arguments keep each element a Lua
                        // number at its 1-based key.
                        floatTable.Set<int, double>(i + 1, value);
                    }

                    propertyTable.SetInPath(pty.key, floatTable);
                }
                else if (type == (int)DynamicEnum.STRING)
                {
                    //string
                    var it = behaviour.strings[idx];
                    propertyTable.SetInPath(pty.key, it);
                }
                else if (type == (int)DynamicEnum.STRING_ARRAY)
                {
                    //string
                    count = pty.type & COUNT_FLAG;
                    var strTable = LuaEnvironment.Instance().LuaEnv.NewTable();
                    for (int i = 0; i < count; i++)
                    {
                        var str = behaviour.strings[idx + i];
                        strTable.Set(i + 1, str);
                    }

                    propertyTable.SetInPath(pty.key, strTable);
                }
            }
        }
    }

  
}
