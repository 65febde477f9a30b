// Stands in for the "Awaiters" part of the published Unity3dAsyncAwaitUtil package (Modest Tree, MIT), whose
// other part src/UnityUtils.cs holds (AwaitExtensions, TaskExtensions, WaitForUpdate). Awaiters gives shared
// yield instructions, and IEnumeratorAwaitExtensions makes them awaitable: the wait runs as a coroutine on a
// hidden runner object, and the code after the await goes on on the main thread, in the frame phase the
// instruction names, even when the await started on a socket thread (src/Network/CSocket.cs relies on it).
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Threading;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Awaiters
{
    static readonly WaitForUpdate _waitForUpdate = new WaitForUpdate();
    static readonly WaitForFixedUpdate _waitForFixedUpdate = new WaitForFixedUpdate();
    static readonly WaitForEndOfFrame _waitForEndOfFrame = new WaitForEndOfFrame();

    public static WaitForUpdate NextFrame => _waitForUpdate;

    public static WaitForFixedUpdate FixedUpdate => _waitForFixedUpdate;

    public static WaitForEndOfFrame EndOfFrame => _waitForEndOfFrame;

    public static WaitForSeconds Seconds(float seconds) => new WaitForSeconds(seconds);
}

public static class IEnumeratorAwaitExtensions
{
    public static InstructionAwaiter GetAwaiter(this WaitForSeconds instruction) => InstructionAwaiter.Start(instruction);

    public static InstructionAwaiter GetAwaiter(this WaitForEndOfFrame instruction) => InstructionAwaiter.Start(instruction);

    public static InstructionAwaiter GetAwaiter(this WaitForFixedUpdate instruction) => InstructionAwaiter.Start(instruction);

    /// <summary>Goes on in the next frame's coroutine phase.</summary>
    public static InstructionAwaiter GetAwaiter(this WaitForUpdate instruction) => InstructionAwaiter.Start(null);
}

/// <summary>Completes when a coroutine that yields the instruction once has passed it.</summary>
public class InstructionAwaiter : INotifyCompletion
{
    readonly object sync = new object();
    bool done;
    Action continuation;

    public bool IsCompleted { get { lock (sync) return done; } }

    public void GetResult() { }

    public void OnCompleted(Action action)
    {
        bool run;
        lock (sync)
        {
            run = done;
            if (!run) continuation = action;
        }
        if (run) MainThread.Run(action);
    }

    void Complete()
    {
        Action action;
        lock (sync)
        {
            done = true;
            action = continuation;
            continuation = null;
        }
        action?.Invoke();
    }

    internal static InstructionAwaiter Start(object instruction)
    {
        var awaiter = new InstructionAwaiter();
        MainThread.Run(() => CoroutineRunner.Instance.StartCoroutine(awaiter.Wait(instruction)));
        return awaiter;
    }

    IEnumerator Wait(object instruction)
    {
        yield return instruction;
        Complete();
    }

    /// <summary>Runs an action on the main thread: at once when already there, else in the next frame.</summary>
    static class MainThread
    {
        public static void Run(Action action)
        {
            if (Thread.CurrentThread.ManagedThreadId == Engine.MainThreadId)
                action();
            else if (Engine.Context != null)
                Engine.Context.Post(_ => action(), null);
            else
                throw new InvalidOperationException("no main thread to resume on: the engine has not started");
        }
    }

    /// <summary>The hidden object that runs the awaiters' coroutines; made again after a new play session.</summary>
    class CoroutineRunner : MonoBehaviour
    {
        static CoroutineRunner instance;

        public static CoroutineRunner Instance
        {
            get
            {
                if (instance == null)
                {
                    var go = new GameObject("AsyncCoroutineRunner");
                    Object.DontDestroyOnLoad(go);
                    instance = go.AddComponent<CoroutineRunner>();
                }
                return instance;
            }
        }
    }
}
