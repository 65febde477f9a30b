/*
 * Binds a MonoBehaviour to a Lua table made by running the script at luaPath, and forwards Unity's
 * lifecycle calls to Lua functions of the same names. Initialize runs once, from whichever of
 * Awake, Start or Lua() comes first. OnDestroy calls the Lua OnDestroy, then disposes the table
 * and clears the references.
 */
using System;
using UnityEngine;
using XLua;

[DisallowMultipleComponent]
public class LuaBehaviour : MonoBehaviour
{
    [SerializeField] private string _behaviourName;
    public string luaPath = "";
    protected LuaTable scriptEnv;

    private Action luaDisable;
    private Action luaEnable;
    private bool initialized;

    public string BehaviourName => _behaviourName;
    public object UserData { get; set; }

    public void Initialize()
    {
        if (initialized) return;
        initialized = true;
        // A failed load leaves scriptEnv null but initialized true, so later calls never retry and
        // Lua() returns null.
        this.scriptEnv = LuaEnvironment.Instance().LoadBehaviour(luaPath);
        if (scriptEnv != null)
        {
            scriptEnv.Set("component", this);
            scriptEnv.Set("transform", transform);
            /*这里注入运行时持有的数据*/
            var data = GetComponent<BehaviourData>();
            data?.SetProperty(this.scriptEnv);

            Action luaAwake;
            scriptEnv.Get("Awake", out luaAwake);
            // OnDisable and OnEnable are fetched once and cached, while Start and OnDestroy are
            // looked up only when used.
            scriptEnv.Get("OnDisable", out luaDisable);
            scriptEnv.Get("OnEnable", out luaEnable);
            luaAwake?.Invoke();
        }
    }

    void Awake()
    {
        Initialize();
    }

    void Start()
    {
        Initialize();
        Action luaStart = null;
        scriptEnv?.Get("Start", out luaStart);
        luaStart?.Invoke();
    }

    void OnDestroy()
    {
        Action luaOnDestroy = null;
        scriptEnv?.Get("OnDestroy", out luaOnDestroy);
        luaOnDestroy?.Invoke();
        luaDisable = null;
        luaEnable = null;
        if (scriptEnv != null)
        {
            scriptEnv.Dispose();
        }

        scriptEnv = null;
        luaPath = null;
        _behaviourName = null;
        UserData = null;
    }

    void OnDisable()
    {
        luaDisable?.Invoke();
    }

    void OnEnable()
    {
        luaEnable?.Invoke();
    }

    public XLua.LuaTable Lua()
    {
        if (scriptEnv == null)
        {
            Initialize();
        }

        return scriptEnv;
    }
}
