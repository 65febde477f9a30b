// Stand-in for UnityEngine's Time, Debug, Application, PlayerPrefs, Screen and Input (Unity is not on this
// machine; README, "Stand-ins"). Debug writes to the console; PlayerPrefs are kept in a JSON file in
// persistentDataPath; the paths lie under the data folder given to Engine.Init.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static partial class Time
    {
        static readonly System.Diagnostics.Stopwatch s_Clock = System.Diagnostics.Stopwatch.StartNew();
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
        public static int frameCount { get; private set; }
        public static float realtimeSinceStartup => (float)s_Clock.Elapsed.TotalSeconds;

        internal static void Reset()
        {
            time = deltaTime = unscaledTime = unscaledDeltaTime = 0f;
            frameCount = 0;
            timeScale = 1f;
        }

        internal static void Advance(float dt)
        {
            dt = Math.Min(dt, maximumDeltaTime);
            frameCount++;
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
        }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static partial class Debug
    {
        static void Write(LogType type, object message)
        {
            string text = message?.ToString() ?? "Null";
            // Unity by default passes a script stack trace for every log type, but here only
            // errors and exceptions get one, and for an exception it is the current stack rather
            // than the exception's own.
            string stack = type == LogType.Exception || type == LogType.Error ? Environment.StackTrace : "";
            (type == LogType.Log ? Console.Out : Console.Error).WriteLine(type == LogType.Log ? text : $"[{type}] {text}");
            Application.RaiseLog(text, stack, type);
        }

        public static void Log(object message) => Write(LogType.Log, message);
        public static void Log(object message, Object context) => Write(LogType.Log, message);
        public static void LogFormat(string format, params object[] args) => Write(LogType.Log, string.Format(format, args));
        public static void LogWarning(object message) => Write(LogType.Warning, message);
        public static void LogWarningFormat(string format, params object[] args) => Write(LogType.Warning, string.Format(format, args));
        public static void LogError(object message) => Write(LogType.Error, message);
        public static void LogErrorFormat(string format, params object[] args) => Write(LogType.Error, string.Format(format, args));
        public static void LogException(Exception exception) => Write(LogType.Exception, exception);
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
        LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17
    }

    public enum UserAuthorization { WebCam = 1, Microphone = 2 }

    public static partial class Application
    {
        internal static bool s_IsPlaying;
        internal static bool s_QuittingRaised;

        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        public static event Action quitting;
        public static event Func<bool> wantsToQuit;

        public static bool isPlaying => s_IsPlaying;
        public static bool isEditor => false;
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static string version { get; internal set; } = "1.0.0";
        public static int targetFrameRate { get; set; } = -1;
        public static string dataPath => Engine.DataPath;
        public static string streamingAssetsPath => Path.Combine(Engine.DataPath, "StreamingAssets");
        public static string persistentDataPath => Engine.PersistentPath ?? Path.Combine(Engine.DataPath, "Persistent");

        public static void Quit() => Quit(0);
        public static void Quit(int exitCode)
        {
            if (wantsToQuit is not null)
                foreach (Func<bool> handler in wantsToQuit.GetInvocationList())
                    if (!handler()) return;
            Engine.RequestQuit();
        }

        internal static void RaiseQuitting()
        {
            if (s_QuittingRaised) return;
            s_QuittingRaised = true;
            quitting?.Invoke();
        }

        internal static void RaiseLog(string text, string stack, LogType type) => logMessageReceived?.Invoke(text, stack, type);

        /// <summary>No camera or microphone is on this machine: nothing is granted.</summary>
        public static bool HasUserAuthorization(UserAuthorization mode) => false;
        public static AsyncOperation RequestUserAuthorization(UserAuthorization mode)
        {
            var op = new AsyncOperation();
            op.SetDone();
            return op;
        }
    }

    public static partial class PlayerPrefs
    {
        static Dictionary<string, string> s_Values = new Dictionary<string, string>();
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        internal static void Load()
        {
            s_Values = File.Exists(FilePath)
                ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                : new Dictionary<string, string>();
        }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, JsonSerializer.Serialize(s_Values));
        }

        public static bool HasKey(string key) => s_Values.ContainsKey(key);
        public static void DeleteKey(string key) { s_Values.Remove(key); Save(); }
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => s_Values.TryGetValue(key, out var v) ? v : defaultValue;
        /// <summary>
        /// Written to disk on every change; Unity keeps changes in memory until Save is called or
        /// the application quits.
        /// </summary>
        public static void SetString(string key, string value) { s_Values[key] = value; Save(); }
    }

    public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }

    /// <summary>A fixed landscape screen of 1920 x 1080.</summary>
    public static partial class Screen
    {
        /// <summary>
        /// Settable here; Unity's Screen.width and height are read-only and change through
        /// Screen.SetResolution.
        /// </summary>
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static Rect safeArea => new Rect(0, 0, width, height);
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public partial struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>No mouse, keyboard or touch screen here: input stays at rest unless a test sets it.</summary>
    public static partial class Input
    {
        public static Vector3 mousePosition { get; set; }
        public static Touch[] touches { get; set; } = new Touch[0];
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        internal static readonly HashSet<int> s_Buttons = new HashSet<int>();
        public static bool GetMouseButton(int button) => s_Buttons.Contains(button);
        /// <summary>
        /// Always false, even while s_Buttons holds the button; Unity's is true on the frame the
        /// button goes down.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => false;
        /// <summary>
        /// Always 0 for any name; Unity throws an ArgumentException for an axis not set up in its
        /// input settings.
        /// </summary>
        public static float GetAxis(string axisName) => 0f;
    }
}
