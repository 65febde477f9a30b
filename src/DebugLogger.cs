using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// In-game log console that Lua shows and hides: while shown it collects the log messages (the last
/// MaxLines of them, errors with their stack) and writes them into its Text when it has one.
/// </summary>
public class DebugLogger : MonoBehaviour
{
    public int MaxLines = 200;
    [SerializeField] private UnityEngine.UI.Text _text;

    private static DebugLogger _instance;
    private readonly List<string> _lines = new List<string>();

    public IList<string> Lines => _lines;

    /// <summary>
    /// Shows the console, creating it on first use, and returns it.
    /// </summary>
    public static DebugLogger ShowLogger()
    {
        if (_instance == null)
        {
            _instance = FindObjectOfType<DebugLogger>();
        }
        if (_instance == null)
        {
            var go = new GameObject("DebugLogger");
            DontDestroyOnLoad(go);
            _instance = go.AddComponent<DebugLogger>();
        }
        _instance.gameObject.SetActive(true);
        return _instance;
    }

    public static void HideLogger()
    {
        if (_instance != null)
        {
            _instance.gameObject.SetActive(false);
        }
    }

    private void OnEnable()
    {
        Application.logMessageReceived += OnLog;
    }

    private void OnDisable()
    {
        Application.logMessageReceived -= OnLog;
    }

    private void OnDestroy()
    {
        if (_instance == this)
        {
            _instance = null;
        }
    }

    private void OnLog(string condition, string stackTrace, LogType type)
    {
        var line = type == LogType.Log ? condition : string.Format("[{0}] {1}", type, condition);
        if ((type == LogType.Error || type == LogType.Exception) && !string.IsNullOrEmpty(stackTrace))
        {
            line += "\n" + stackTrace;
        }
        _lines.Add(line);
        if (_lines.Count > MaxLines)
        {
            _lines.RemoveRange(0, _lines.Count - MaxLines);
        }
        if (_text)
        {
            _text.text = string.Join("\n", _lines);
        }
    }
}
