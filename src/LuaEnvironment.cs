/*
 * Owns the single XLua environment: it registers built-in libraries and two script loaders, opens
 * the Lua bundle, runs the Main module, and then drives periodic Lua garbage collection. Scripts
 * are found by turning dotted module names into paths, first inside the bundle under
 * Assets/LuaBytes and then through Resources. Behaviour scripts are compiled once into cached
 * functions, which LuaBehaviour instances call to get their own tables. The component lives on a
 * DontDestroyOnLoad object made by Instance(), and destroying it unloads the bundle and disposes
 * the Lua state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using XLua;
using UnityEngine.SceneManagement;
using XLua.LuaDLL;

public class LuaEnvironment : MonoBehaviour
{
    [BlackList]public const string Script_Main = "Main";
    [BlackList]
    public const string Runtime_Dir = "Assets/LuaBytes";
    public const string runtimeExt = ".bytes";//运行时使用的脚本
    
    [BlackList] 
    public const string Script_Dir = "Assets/LuaScripts";
    [BlackList] 
    public const string Script_Ext = ".lua.txt";
    

    static LuaEnvironment defaultEnv;
    libx.BundleRequest request;
    
    public static LuaEnvironment Instance()
    {
        // AddComponent runs Awake, which already assigns defaultEnv; Initialized then sets up the
        // Lua state, so Main runs during this first call.
        if (!defaultEnv)
        {
            Debug.Log("current system load script:"+IntPtr.Size);
            var go = new GameObject("Xlua_Instance");
            defaultEnv = go.AddComponent<LuaEnvironment>();
            defaultEnv.Initialized();
            DontDestroyOnLoad(defaultEnv);
        }

        return defaultEnv;
    }

    public static void DestroyInstance()
    {
        if (defaultEnv != null)
        {
            // The object is destroyed five seconds later, but the reference is cleared now, so an
            // Instance() call in that window builds a second environment while the old one is
            // still alive.
            Destroy(defaultEnv.gameObject, 5);
        }

        defaultEnv = null;
    }

    private XLua.LuaEnv luaEnv = new XLua.LuaEnv();

    /// GC invoke every 1s
    private float gcInterval = 1;
    private float lastGCTime;
    public LuaEnv LuaEnv => luaEnv;

    public float GCInterval
    {
        get => gcInterval;
        // Negative values clamp to 0, which makes Tick run on every frame where Time.time has
        // advanced.
        set => gcInterval = Mathf.Max(0.000f, value);
    }

    /// <summary>
    /// Size of the incremental Lua GC step run each frame; zero or below turns the step off.
    /// </summary>
    public int stepDataValue = 10;
    /// <summary>
    /// Compiled behaviour chunks, keyed by the path the caller passed rather than the
    /// slash-converted name.
    /// </summary>
    Dictionary<string, LuaFunction> behaviours = new Dictionary<string, LuaFunction>();

    void Awake()
    {
        if (defaultEnv == null)
        {
            defaultEnv = this;
        }
    }
    void OnDestroy()
    {
        libx.Assets.UnloadAsset(request);
        behaviours.Clear();
        // A Dispose failure is only logged, and luaEnv is still nulled in finally so nothing uses
        // a disposed state.
        try
        {
            if (luaEnv != null) luaEnv.Dispose();
        }
        catch (Exception ex)
        {
            Debug.LogWarning("[Lua Environment] Lua Env Dispose:" + ex);
        }
        finally {
            luaEnv = null;
        }
        SceneManager.activeSceneChanged -= OnSceneChanged;
    }

    void Initialized()
    {
        Debug.Log(string.Format("[Lua Environment] XAsset.Utility.ActiveBundleMode isDevelopment:{0}", libx.Assets.development));

        luaEnv.AddBuildin("pb", Lua.Load_PB);
        luaEnv.AddBuildin("rapidjson", Lua.LoadRapidJson);
        luaEnv.AddBuildin("lpeg", Lua.LoadLPeg);
        // XLua tries custom loaders in the order they were added, so the bundle is searched before
        // Resources, and a loader that returns null hands the name on to the next.
        luaEnv.AddLoader(LoadLuaFromAssetBundle);
        luaEnv.AddLoader(LoadfromResouces);

        //使用Bundle的形式请求脚本
        LoadRequest();
        
        // The bundle must already be open here, because require('Main') goes through
        // LoadLuaFromAssetBundle.
        DoMain();
    }

    void LoadRequest()
    {
        if (request == null)
        {
            string bundlePath = $"{Runtime_Dir}/Main.bytes";
            request = libx.Assets.LoadBundleByFile(bundlePath, false);
        }
    }

    protected void DoMain()
    {
        try
        {
            // Errors in Main are logged, not thrown, so the environment object is still created.
            luaEnv.DoString("require('Main')", "chunk", null);
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    void Start()
    {
        AddSceneChangedLis(); 
    }

    void LateUpdate()
    {
        // Example with gcInterval 1: lastGCTime 2.1 and Time.time 3.2 give 1.1 > 1, so Tick runs
        // and lastGCTime becomes 3.2.
        if (Time.time - lastGCTime > gcInterval)
        {
            luaEnv.Tick();
            lastGCTime = Time.time;
        }

        if (stepDataValue > 0)
        {
            luaEnv.GcStep(stepDataValue);
        }
    }


    byte[] LoadLuaFromAssetBundle(ref string filepath)
    {
        if (request != null)
        {
            if (IsEmmyLuaDebugLoad(filepath))
                return null;
            
            // The converted name flows back through ref and serves as the chunk name. Example:
            // 'ui.login' becomes 'ui/login' and is read from Assets/LuaBytes/ui/login.bytes.
            filepath = filepath.Replace(".", "/");

            var bundlePath = $"{Runtime_Dir}/{filepath}{runtimeExt}";
            TextAsset textAsset = request.LoadAsset(bundlePath, typeof(TextAsset)) as TextAsset;
            if (textAsset == null)
            {
                Debug.LogError("[Load Lua From AssetBundle]: " + bundlePath + " failed!");
            }

            // A miss is logged but returns null, so the Resources loader still gets a chance.
            return textAsset != null ? textAsset.bytes : null;
        }

        return null;
    }
    
    byte[] LoadfromResouces(ref string filepath)
    {
        if (string.IsNullOrEmpty(filepath))
            return null;
        
        if (IsEmmyLuaDebugLoad(filepath))
            return null;
        
        filepath = filepath.Replace(".", "/");
        
        // Resources.Load takes a path without extension, relative to a Resources folder.
        TextAsset textAsset = Resources.Load<TextAsset>(filepath);
        if (textAsset != null)
        {
            return textAsset.bytes;
        }

        Debug.LogError("[Load from Resouces]: " + filepath + " failed!");
        return null;
    }
    
    bool IsEmmyLuaDebugLoad(string file) //屏蔽emmyLua调试的文件
    {
        if (file.Contains("emmy_core"))
            return true;
        return false;
    }

    //获取行为
    public LuaFunction LoadBehaviourWithCache(string path)
    {
        LuaFunction script = null;
        if (!behaviours.TryGetValue(path, out script))
        {
            string chunkName = path;
            // Only the bundle is searched here, so a behaviour found only in Resources yields null
            // and is not cached, and a null result is retried on every call.
            var bytes = LoadLuaFromAssetBundle(ref chunkName);
            if (bytes != null)
            {
                script = luaEnv.LoadString<LuaFunction>(bytes, chunkName);
                if (script != null)
                {
                    behaviours.Add(path,script);
                }
            }
        }

        return script;
    }

    public LuaTable LoadBehaviour(string path)
    {
        // Each call runs the cached chunk again, so each behaviour gets a fresh table. A missing
        // script gives a null function, and null is returned.
        LuaFunction script = LoadBehaviourWithCache(path);
        return script != null ? script.Call()[0] as LuaTable : null;
    }

    //从缓存里移除，需要先卸载Assets
    public void ReleaseAsset(string path)
    {
        
        // Removal drops only the compiled function, so the next LoadBehaviour compiles the chunk
        // again from the bundle.
        if (behaviours.ContainsKey(path))
        {
            behaviours.Remove(path);
        }
    }

    public void AddSceneChangedLis()
    {
        SceneManager.activeSceneChanged += OnSceneChanged;
    }

    void OnSceneChanged(Scene sceneA, Scene sceneB)
    {
        // On every active-scene change a full Lua collection runs before the .NET collection.
        if (luaEnv != null)
            luaEnv.FullGc();
        GC.Collect();
    }
}
