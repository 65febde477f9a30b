// Stand-in for the awaiter of AsyncOperation that the async-await utility (src/UnityUtils.cs holds a part of
// it, stubs/AsyncAwaitUtil the Awaiters part) gives: `await request.SendWebRequest()` (UnityExtension.cs) and
// `await` on any AsyncOperation go on when the operation completes, on the main thread where the stand-in's
// operations complete (README, "Stand-ins"). An instance method, so it comes before any extension method.
using System;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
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
