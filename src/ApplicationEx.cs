/*
 * Hooks Unity's quit event before the first scene loads, so that quitting raises a static flag and
 * disconnects the game and chat connections.
 */
using Network;
using UnityEngine;

public class ApplicationEx
{
    public static bool isQuiting = false;
    static void Quit()
    {
        isQuiting = true;
        Debug.Log("Application is Quiting!");
        GameConnection.Instance().Disconnect();
        ChatConnection.Instance().Disconnect();
    }

    [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
    private static void RunOnStart()
    {
        Debug.Log(" RuntimeInitializeOnLoadMethod");
        UnityEngine.Application.quitting += Quit;
    }
    
}
