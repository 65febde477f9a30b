/*
 * Registers an empty hook that Unity runs before the splash screen.
 */
using UnityEngine;
public class Initialize
{
    [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSplashScreen)]
    public static void Load()
    {
    }
}
