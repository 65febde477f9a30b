using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using System.Collections;

using UnityEngine;
using System.Runtime.ExceptionServices;

public static class AwaitExtensions
{
    public static TaskAwaiter<int> GetAwaiter(this Process process)
    {
        var tcs = new TaskCompletionSource<int>();

        // Process.EnableRaisingEvents must be true for the Exited event to be raised.
        process.EnableRaisingEvents = true;
        // Exited may still fire after the HasExited check below, and TrySetResult makes the second
        // result a no-op.
        process.Exited += (sender, args) =>
        {
            tcs.TrySetResult(process.ExitCode);
        };

        // Note: If the process exits before we start our asynchronous wait, the
        // TaskCompletionSource will still transition to the completed state, but
        // with a value instead of an exception.
        if (process.HasExited)
        {
            tcs.TrySetResult(process.ExitCode);
        }

        return tcs.Task.GetAwaiter();
    }

    /// <summary>
    /// async void rethrows the task's exception on the calling context instead of leaving it
    /// unobserved.
    /// </summary>
    public static async void WrapErrors(this Task task)
    {
        await task;
    }
}

public static class TaskExtensions
{
    public static IEnumerator AsIEnumerator(this Task task)
    {
        // Polls once per coroutine step, so an unfinished task holds the coroutine for one frame
        // at a time.
        while (!task.IsCompleted)
        {
            yield return null;
        }
        if (task.IsFaulted)
        {
            // Rethrows the task's AggregateException and keeps its original stack trace.
            ExceptionDispatchInfo.Capture(task.Exception).Throw();
        }
    }
    public static IEnumerator<T> AsIEnumerator<T>(this Task<T> task) where T : class
    {
        while (!task.IsCompleted)
        {
            yield return null;
        }
        if (task.IsFaulted)
        {
            ExceptionDispatchInfo.Capture(task.Exception).Throw();
        }
        // The result comes back as the enumerator's last Current.
        yield return task.Result;
    }

}


public class WaitForBackgroundThread
{
    /// <summary>
    /// Awaiting this resumes the caller on a thread-pool thread, not the captured context.
    /// </summary>
    public ConfiguredTaskAwaitable.ConfiguredTaskAwaiter GetAwaiter() { return Task.Run(() => { }).ConfigureAwait(continueOnCapturedContext: false).GetAwaiter(); }
}
public class WaitForUpdate : CustomYieldInstruction
{
    public override bool keepWaiting => false;
}
