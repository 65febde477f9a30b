/*
 * Static hash getter exposed to Lua through XLua's LuaCallCSharp attribute.
 */
using Google.Protobuf;
using UnityEngine;
using XLua;
[LuaCallCSharp()]
public class SignatureVerify {


    public static long  GetHash()
    {
        return 0;
    }

}
