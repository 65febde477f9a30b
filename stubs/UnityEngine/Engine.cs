// The engine stand-in's player loop (Unity is not on this machine; README, "Stand-ins"). It keeps the scene's
// objects, calls the lifecycle messages in Unity's order, runs coroutines, destroys at the end of the frame
// and pumps a main-thread SynchronizationContext. The player (player/) and the tests drive it.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static partial class Engine
    {
        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<Behaviour> s_Behaviours = new List<Behaviour>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<(Object obj, float time)> s_PendingDestroy = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> s_Messages = new Dictionary<(Type, string), MethodInfo>();
        static MainThreadContext s_Context;
        static float s_FixedAccumulator;

        /// <summary>The data folder: Resources/, StreamingAssets/ and the game's own data live under it.</summary>
        public static string DataPath { get; private set; } = System.IO.Path.GetFullPath("Assets");
        public static string PersistentPath { get; private set; }
        public static bool QuitRequested { get; private set; }
        public static SynchronizationContext Context => s_Context;
        public static int MainThreadId { get; private set; }

        /// <summary>Starts a fresh play session on the calling thread, which becomes the main thread.</summary>
        public static void Init(string dataPath, string persistentPath = null)
        {
            Reset();
            DataPath = System.IO.Path.GetFullPath(dataPath);
            PersistentPath = System.IO.Path.GetFullPath(persistentPath ?? System.IO.Path.Combine(DataPath, "Persistent"));
            System.IO.Directory.CreateDirectory(PersistentPath);
            MainThreadId = Thread.CurrentThread.ManagedThreadId;
            s_Context = new MainThreadContext();
            SynchronizationContext.SetSynchronizationContext(s_Context);
            QuitRequested = false;
            Application.s_IsPlaying = true;
            Application.s_QuittingRaised = false;
            Time.Reset();
            PlayerPrefs.Load();
        }

        /// <summary>Destroys every object of the previous session at once.</summary>
        static void Reset()
        {
            foreach (var go in s_Objects.ToArray()) if (go.transform.parent is null) DestroyNow(go);
            s_Objects.Clear(); s_Behaviours.Clear(); s_Coroutines.Clear(); s_PendingDestroy.Clear();
            s_FixedAccumulator = 0f;
        }

        /// <summary>Runs the [RuntimeInitializeOnLoadMethod] methods of one load type, in Unity's order within it.</summary>
        public static void RunInitializeMethods(Assembly assembly, RuntimeInitializeLoadType loadType)
        {
            var methods = assembly.GetTypes()
                .SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Select(m => (m, a: m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>()))
                .Where(x => x.a is not null && x.a.loadType == loadType);
            foreach (var (m, _) in methods) m.Invoke(null, null);
        }

        internal static void RequestQuit() => QuitRequested = true;

        /// <summary>Raises Application.quitting once and ends the session.</summary>
        public static void Shutdown()
        {
            Application.RaiseQuitting();
            PlayerPrefs.Save();
            Application.s_IsPlaying = false;
        }

        /// <summary>Runs frames, each with the given delta time (real time when null), until Application.Quit() or
        /// maxFrames (0: no limit). Returns the frames run.</summary>
        public static int Run(int maxFrames, float? deltaTime = null)
        {
            var clock = System.Diagnostics.Stopwatch.StartNew();
            double last = 0;
            int frames = 0;
            while (!QuitRequested && (maxFrames <= 0 || frames < maxFrames))
            {
                float dt;
                if (deltaTime.HasValue) dt = deltaTime.Value;
                else
                {
                    // With targetFrameRate unset, the loop paces itself to 30 frames per second. A
                    // Unity desktop player with targetFrameRate -1 is not held to that rate.
                    int fps = Application.targetFrameRate > 0 ? Application.targetFrameRate : 30;
                    double target = last + 1.0 / fps;
                    double now = clock.Elapsed.TotalSeconds;
                    if (now < target) Thread.Sleep(TimeSpan.FromSeconds(target - now));
                    now = clock.Elapsed.TotalSeconds;
                    dt = (float)(now - last);
                    last = now;
                }
                Step(dt);
                frames++;
            }
            return frames;
        }

        /// <summary>One frame: posted tasks, Start, FixedUpdate, Update, coroutines, LateUpdate, end of frame.</summary>
        public static void Step(float deltaTime = 1f / 30f)
        {
            Time.Advance(deltaTime);
            s_Context?.Pump();
            CallStarts();
            s_FixedAccumulator += Time.deltaTime;
            while (s_FixedAccumulator >= Time.fixedDeltaTime)
            {
                s_FixedAccumulator -= Time.fixedDeltaTime;
                CallAll("FixedUpdate");
            }
            CallAll("Update");
            RunCoroutines(false);
            CallAll("LateUpdate");
            RunCoroutines(true);
            ProcessDestroys();
        }

        static void CallStarts()
        {
            foreach (var b in s_Behaviours.ToArray())
            {
                if (b.m_Started || !b.m_Awoken || !b.isActiveAndEnabled) continue;
                b.m_Started = true;
                if (CallMessage(b, "Start", null, out _) is IEnumerator routine && b is MonoBehaviour mb)
                    StartCoroutine(mb, routine);
            }
        }

        static void CallAll(string message)
        {
            foreach (var b in s_Behaviours.ToArray())
                if (b.m_Started && b.isActiveAndEnabled) CallMessage(b, message, null, out _);
        }

        internal static MethodInfo FindMessage(Type type, string name)
        {
            lock (s_Messages)
            {
                if (s_Messages.TryGetValue((type, name), out var mi)) return mi;
                for (Type t = type; t is not null && t != typeof(MonoBehaviour) && t != typeof(Object); t = t.BaseType)
                {
                    mi = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
                        .OrderBy(m => m.GetParameters().Length).FirstOrDefault();
                    if (mi is not null) break;
                }
                s_Messages[(type, name)] = mi;
                return mi;
            }
        }

        /// <summary>Calls a message method if the component has one; an exception is logged, as Unity does.</summary>
        internal static object CallMessage(Object c, string name, object arg, out bool found)
        {
            MethodInfo mi = FindMessage(c.GetType(), name);
            found = mi is not null;
            if (mi is null) return null;
            try
            {
                return mi.Invoke(c, mi.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        internal static object CallMessage(Object c, string name) => CallMessage(c, name, null, out _);

        internal static bool Send(Component c, string name, object arg)
        {
            CallMessage(c, name, arg, out bool found);
            return found;
        }

        // ---------------------------------------------------------------- scene and lifecycle

        internal static void Register(GameObject go) { if (!s_Objects.Contains(go)) s_Objects.Add(go); }

        internal static IEnumerable<GameObject> AllObjects() => s_Objects.Where(g => !g.m_Destroyed).ToArray();
        internal static List<GameObject> Roots() => s_Objects.Where(g => !g.m_Destroyed && g.transform.parent is null).ToList();
        internal static IEnumerable<Object> FindObjects(Type type)
        {
            if (typeof(GameObject).IsAssignableFrom(type)) return AllObjects().Where(g => g.activeInHierarchy);
            return AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents(type))
                .Where(c => !(c is Behaviour b) || b.enabled);
        }

        /// <summary>A GameObject made outside the scene (a prefab asset) that is parented into it joins it.</summary>
        internal static void EnterScene(GameObject go)
        {
            foreach (var g in go.Tree(true))
            {
                g.m_InScene = true;
                Register(g);
            }
        }

        internal static void ComponentAdded(Component c)
        {
            if (c is Behaviour b) Activate(b);
        }

        static void Activate(Behaviour b)
        {
            if (!s_Behaviours.Contains(b)) s_Behaviours.Add(b);
            if (!b.m_Awoken)
            {
                b.m_Awoken = true;
                CallMessage(b, "Awake", null, out _);
            }
            if (b.enabled && !b.m_EnableCalled && b.gameObject.activeInHierarchy && !b.m_Destroyed)
            {
                b.m_EnableCalled = true;
                CallMessage(b, "OnEnable", null, out _);
            }
        }

        static void Deactivate(Behaviour b)
        {
            if (b.m_EnableCalled)
            {
                b.m_EnableCalled = false;
                CallMessage(b, "OnDisable", null, out _);
            }
        }

        internal static void HierarchyActiveChanged(GameObject root, bool nowActive)
        {
            var tree = root.Tree(true).Where(g => g.m_ActiveSelf || g == root).ToList();
            if (nowActive)
            {
                // Awake runs for the whole tree before OnEnable, object by object as Unity does.
                foreach (var g in tree)
                {
                    if (!g.activeInHierarchy) continue;
                    foreach (var b in g.m_Components.OfType<Behaviour>().ToArray()) Activate(b);
                }
            }
            else
            {
                foreach (var g in tree)
                {
                    foreach (var b in g.m_Components.OfType<Behaviour>().ToArray()) Deactivate(b);
                    StopCoroutines(g, c => true);
                }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.gameObject is null || !b.gameObject.IsLive) return;
            if (b.enabled) Activate(b); else Deactivate(b);
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (obj is null || obj.m_Destroyed || obj.m_DestroyScheduled && delay <= 0f) return;
            if (delay <= 0f) obj.m_DestroyScheduled = true;
            s_PendingDestroy.Add((obj, Time.time + delay));
        }

        static void ProcessDestroys()
        {
            var due = s_PendingDestroy.Where(p => p.time <= Time.time).ToList();
            s_PendingDestroy.RemoveAll(p => p.time <= Time.time);
            foreach (var (obj, _) in due) DestroyNow(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.m_Destroyed) return;
            if (obj is GameObject go)
            {
                var tree = go.Tree(true).ToList();
                foreach (var g in tree)
                    foreach (var b in g.m_Components.OfType<Behaviour>().ToArray()) Deactivate(b);
                foreach (var g in tree)
                {
                    StopCoroutines(g, c => true);
                    foreach (var c in g.m_Components.ToArray())
                    {
                        if (c is Behaviour b && b.m_Awoken) CallMessage(b, "OnDestroy", null, out _);
                        c.m_Destroyed = true;
                        if (c is Behaviour bb) s_Behaviours.Remove(bb);
                    }
                }
                go.transform.parent?.m_Children.Remove(go.transform);
                foreach (var g in tree) { g.m_Destroyed = true; s_Objects.Remove(g); }
            }
            else if (obj is Transform)
            {
                // Destroying a Transform here destroys its whole GameObject tree. Unity refuses to
                // destroy a Transform, logs an error and leaves the object in place.
                DestroyNow(((Component)obj).gameObject);
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b)
                {
                    Deactivate(b);
                    if (c is MonoBehaviour mb) StopCoroutines(mb, x => true);
                    if (b.m_Awoken) CallMessage(b, "OnDestroy", null, out _);
                    s_Behaviours.Remove(b);
                }
                c.m_Destroyed = true;
                c.gameObject?.RemoveComponent(c);
            }
            else
            {
                obj.m_Destroyed = true;
            }
        }

        // ---------------------------------------------------------------- coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine is null) throw new NullReferenceException("routine is null");
            if (owner.gameObject is null || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{owner.name}' is inactive!");
                return null;
            }
            var co = new Coroutine(owner, routine);
            s_Coroutines.Add(co);
            co.Step();
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (var c in s_Coroutines.Where(c => c.Owner == owner && which(c)).ToArray()) c.Stop();
        }
        static void StopCoroutines(GameObject go, Func<Coroutine, bool> which)
        {
            foreach (var c in s_Coroutines.Where(c => c.Owner.gameObject == go && which(c)).ToArray()) c.Stop();
        }
        internal static void Forget(Coroutine c) => s_Coroutines.Remove(c);
        internal static void Adopt(Coroutine c) => s_Coroutines.Add(c);

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var c in s_Coroutines.ToArray())
                if (!c.Done && c.Ready(endOfFrame)) c.Step();
        }

        internal static IEnumerator Invoker(MonoBehaviour owner, string method, float time, float repeatRate)
        {
            yield return new WaitForSeconds(time);
            while (true)
            {
                CallMessage(owner, method, null, out _);
                if (repeatRate < 0f) yield break;
                yield return new WaitForSeconds(repeatRate);
            }
        }

        /// <summary>Queues the callbacks posted from any thread and runs them on the main thread each frame.</summary>
        sealed class MainThreadContext : SynchronizationContext
        {
            readonly ConcurrentQueue<(SendOrPostCallback cb, object state, ManualResetEventSlim done)> m_Queue =
                new ConcurrentQueue<(SendOrPostCallback, object, ManualResetEventSlim)>();

            public override void Post(SendOrPostCallback d, object state) => m_Queue.Enqueue((d, state, null));
            public override void Send(SendOrPostCallback d, object state)
            {
                if (Thread.CurrentThread.ManagedThreadId == MainThreadId) { d(state); return; }
                using (var done = new ManualResetEventSlim())
                {
                    m_Queue.Enqueue((d, state, done));
                    done.Wait();
                }
            }
            public override SynchronizationContext CreateCopy() => this;

            public void Pump()
            {
                int n = m_Queue.Count;
                while (n-- > 0 && m_Queue.TryDequeue(out var item))
                {
                    try { item.cb(item.state); }
                    catch (Exception e) { Debug.LogException(e); }
                    finally { item.done?.Set(); }
                }
            }
        }
    }
}
