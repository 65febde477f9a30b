using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// One callback scheduled with TimeScheduler.Schedule. Its fields may be changed after Schedule
/// returns and before the next frame (CalendarSch sets Delay, DelayCall and Repeat that way).
/// </summary>
public class TimeScheduleNode
{
    /// <summary>Called as callback(node, seconds since the previous call or since scheduling).</summary>
    public Action<TimeScheduleNode, float> Callback { get; internal set; }

    /// <summary>Seconds between two calls (0: every frame).</summary>
    public float Interval;

    /// <summary>How many calls are made before the node removes itself; 0 means for ever.</summary>
    public int Repeat;

    /// <summary>With DelayCall set, the first call comes after Delay seconds instead of Interval.</summary>
    public float Delay;

    public bool DelayCall;

    /// <summary>Calls made so far.</summary>
    public int Count { get; internal set; }

    internal float elapsed;
}

/// <summary>
/// Repeating and one-shot timers, ticked on the main thread once per frame (in Update of a hidden
/// driver object made on first use), so that callbacks may touch the scene and the sockets as any
/// main-thread code does. Time is real time (unscaled), as heartbeats and calendar triggers need.
/// </summary>
public static class TimeScheduler
{
    static readonly List<TimeScheduleNode> nodes = new List<TimeScheduleNode>();
    static readonly object sync = new object();
    static TimeSchedulerDriver driver;

    /// <summary>
    /// Calls callback every interval seconds, the first time one interval from now (or Delay
    /// seconds with DelayCall), repeat times in all (0: until RemoveSchedule).
    /// </summary>
    public static TimeScheduleNode Schedule(Action<TimeScheduleNode, float> callback, float interval, int repeat)
    {
        var node = new TimeScheduleNode { Callback = callback, Interval = interval, Repeat = repeat };
        lock (sync)
        {
            nodes.Add(node);
        }
        if (driver == null)
        {
            var go = new GameObject("TimeScheduler");
            Object.DontDestroyOnLoad(go);
            driver = go.AddComponent<TimeSchedulerDriver>();
        }
        return node;
    }

    /// <summary>Stops a node; null and nodes already removed are ignored.</summary>
    public static void RemoveSchedule(TimeScheduleNode node)
    {
        if (node == null)
            return;
        lock (sync)
        {
            nodes.Remove(node);
        }
    }

    static bool IsScheduled(TimeScheduleNode node)
    {
        lock (sync)
        {
            return nodes.Contains(node);
        }
    }

    internal static void Tick(float deltaTime)
    {
        TimeScheduleNode[] current;
        lock (sync)
        {
            if (nodes.Count == 0)
                return;
            current = nodes.ToArray();
        }
        foreach (var node in current)
        {
            // A callback earlier in this tick may have removed it.
            if (!IsScheduled(node))
                continue;
            node.elapsed += deltaTime;
            float wait = node.DelayCall && node.Count == 0 ? node.Delay : node.Interval;
            if (node.elapsed < wait)
                continue;
            float passed = node.elapsed;
            // The remainder carries over so that the calls keep their rate, but a long frame
            // gives one call, not a burst of them.
            node.elapsed -= wait;
            if (node.elapsed >= node.Interval)
                node.elapsed = 0;
            node.Count++;
            if (node.Repeat > 0 && node.Count >= node.Repeat)
                RemoveSchedule(node);
            try
            {
                node.Callback?.Invoke(node, passed);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }
}

/// <summary>The hidden object whose Update ticks TimeScheduler.</summary>
class TimeSchedulerDriver : MonoBehaviour
{
    void Update()
    {
        TimeScheduler.Tick(Time.unscaledDeltaTime);
    }
}
