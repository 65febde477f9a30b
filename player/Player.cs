// The start. It does what Unity's player does for the game and no more: runs the [RuntimeInitializeOnLoadMethod]
// methods in Unity's order, loads the first scene (one GameObject holding the game's boot behaviour, StartUp),
// runs frames until Application.Quit() or the given number of frames, then raises Application.quitting.
// Usage: Player [data folder, default Assets/] [frames, default 0 = until Application.Quit()]
using System;
using System.IO;
using System.Reflection;
using UnityEngine;

static class Player
{
    static readonly RuntimeInitializeLoadType[] BeforeScene =
    {
        RuntimeInitializeLoadType.SubsystemRegistration, RuntimeInitializeLoadType.AfterAssembliesLoaded,
        RuntimeInitializeLoadType.BeforeSplashScreen, RuntimeInitializeLoadType.BeforeSceneLoad,
    };

    static int Main(string[] args)
    {
        string data = args.Length > 0 ? args[0] : "Assets";
        int frames = args.Length > 1 ? int.Parse(args[1]) : 0;
        if (!Directory.Exists(data))
        {
            Console.Error.WriteLine($"No data folder at {Path.GetFullPath(data)}");
            return 2;
        }
        Engine.Init(data);
        Assembly game = typeof(Initialize).Assembly;
        foreach (var loadType in BeforeScene) Engine.RunInitializeMethods(game, loadType);

        Type startUp = game.GetType("StartUp");
        if (startUp is not null) new GameObject("StartUp").AddComponent(startUp);
        Engine.RunInitializeMethods(game, RuntimeInitializeLoadType.AfterSceneLoad);

        int ran = Engine.Run(frames);
        Engine.Shutdown();
        Console.WriteLine($"Ran {ran} frames.");
        return 0;
    }
}
