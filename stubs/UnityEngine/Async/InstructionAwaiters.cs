// Stand-in for the awaiter part of the async-await utility that src/UnityUtils.cs copies only in part (the
// GetAwaiter of AsyncOperation, WaitForSeconds and WaitForUpdate that UnityExtension.cs and SceneManager.cs
// await on; README, "Stand-ins"). The awaited instruction is yielded by a coroutine of a hidden object, so
// the code after the await runs on the main thread in the frame loop, also when awaited on another thread.
// WaitForSeconds and AsyncOperation get instance methods (they come before any extension method); WaitForUpdate
// (a class of src) gets its extension from stubs/AsyncAwaitUtil/Awaiters.cs.
using System;
using System.Collections;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>Awaits a yield instruction: a coroutine on the main thread yields it, then the awaiting code resumes.</summary>
    public sealed class InstructionAwaiter : INotifyCompletion
    {
        readonly object m_Instruction;
        bool m_Done;

        public InstructionAwaiter(object instruction) { m_Instruction = instruction; }

        public bool IsCompleted => m_Done;
        public void GetResult() { }

        public void OnCompleted(Action continuation)
        {
            void start() => Runner.Get().StartCoroutine(Wait(continuation));
            if (Engine.Context is null) { m_Done = true; continuation(); }
            else if (System.Threading.Thread.CurrentThread.ManagedThreadId == Engine.MainThreadId) start();
            else Engine.Context.Post(_ => start(), null);
        }

        IEnumerator Wait(Action continuation)
        {
            yield return m_Instruction;
            m_Done = true;
            continuation();
        }

        /// <summary>The hidden object that runs the waits; made again when a new play session destroyed it.</summary>
        sealed class Runner : MonoBehaviour
        {
            static Runner s_Runner;
            public static Runner Get()
            {
                if (!s_Runner)
                {
                    var go = new GameObject("AwaitRunner");
                    DontDestroyOnLoad(go);
                    s_Runner = go.AddComponent<Runner>();
                }
                return s_Runner;
            }
        }
    }

    public sealed partial class WaitForSeconds
    {
        public InstructionAwaiter GetAwaiter() => new InstructionAwaiter(this);
    }

    /// <summary>Resumes on the main thread when the operation completes.</summary>
    public sealed class AsyncOperationAwaiter : INotifyCompletion
    {
        readonly AsyncOperation m_Operation;
        public AsyncOperationAwaiter(AsyncOperation operation) { m_Operation = operation; }
        public bool IsCompleted => m_Operation.isDone;
        public void GetResult() { }
        public void OnCompleted(Action continuation) => m_Operation.completed += _ => continuation();
    }

    public partial class AsyncOperation
    {
        public AsyncOperationAwaiter GetAwaiter() => new AsyncOperationAwaiter(this);
    }
}
