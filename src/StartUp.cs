using UnityEngine;

/// <summary>
/// The game's boot behaviour, held by the one GameObject of the first scene. It starts the Lua
/// environment, which opens the script bundle and runs the Lua module Main.
/// </summary>
public class StartUp : MonoBehaviour
{
    void Start()
    {
        LuaEnvironment.Instance();
    }

    /// <summary>
    /// Boots Lua again, e.g. after VerifyAsset has put new files in place: the running environment
    /// is torn down (its object is destroyed a few seconds later) and a new one runs Main again.
    /// </summary>
    public static void Restart()
    {
        LuaEnvironment.DestroyInstance();
        LuaEnvironment.Instance();
    }
}
