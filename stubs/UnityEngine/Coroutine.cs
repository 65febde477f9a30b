// Stand-in for UnityEngine's coroutines and yield instructions (Unity is not on this machine; README,
// "Stand-ins"). A routine runs at once to its first yield, then resumes in the frame loop: after Update for
// null, a finished wait, a nested routine or an AsyncOperation; at the end of the frame for WaitForEndOfFrame.
using System;
using System.Collections;

namespace UnityEngine
{
    public partial class YieldInstruction
    {
    }

    public sealed partial class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour Owner;
        internal readonly IEnumerator Routine;
        internal string MethodName;
        internal bool Done;
        object m_Wait;
        Coroutine m_Child;
        Coroutine m_Parent;
        int m_LastFrame = -1;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Owner = owner;
            Routine = routine;
        }

        internal void Stop()
        {
            Done = true;
            m_Child?.Stop();
            Engine.Forget(this);
        }

        internal bool Ready(bool endOfFrame)
        {
            if (m_LastFrame == Time.frameCount && !(endOfFrame && m_Wait is WaitForEndOfFrame)) return false;
            switch (m_Wait)
            {
                case WaitForEndOfFrame _: return endOfFrame;
                case WaitForSeconds w: return !endOfFrame && Time.time >= w.m_Until;
                case WaitForSecondsRealtime w: return !endOfFrame && Time.realtimeSinceStartup >= w.m_Until;
                case Coroutine c: return !endOfFrame && c.Done;
                case AsyncOperation op: return !endOfFrame && op.isDone;
                // A WaitForFixedUpdate also lands in this case, so it resumes after Update. In
                // Unity it resumes after the next FixedUpdate.
                default: return !endOfFrame;
            }
        }

        internal void Step()
        {
            m_LastFrame = Time.frameCount;
            bool more;
            try { more = Routine.MoveNext(); }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more || Done)
            {
                Stop();
                // A routine waiting on this one goes on at once, as in Unity.
                if (more == false && m_Parent is not null && !m_Parent.Done && m_Parent.m_Wait == this) m_Parent.Step();
                return;
            }
            object y = Routine.Current;
            switch (y)
            {
                case WaitForSeconds w: w.m_Until = Time.time + w.m_Seconds; m_Wait = w; break;
                case WaitForSecondsRealtime w: w.m_Until = Time.realtimeSinceStartup + w.waitTime; m_Wait = w; break;
                case IEnumerator nested:
                    m_Wait = m_Child = new Coroutine(Owner, nested) { m_Parent = this };
                    Engine.Adopt(m_Child);
                    m_Child.Step();
                    break;
                default: m_Wait = y; break;
            }
        }
    }

    public sealed partial class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        internal float m_Until;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public partial class WaitForSecondsRealtime : CustomYieldInstruction
    {
        internal float m_Until;
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        /// <summary>
        /// Only Coroutine.Step sets the deadline. An instance polled through keepWaiting before any
        /// coroutine yields it reports done at once. Unity's version sets its deadline on the first
        /// keepWaiting call.
        /// </summary>
        public override bool keepWaiting => Time.realtimeSinceStartup < m_Until;
    }

    public sealed partial class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed partial class WaitForFixedUpdate : YieldInstruction
    {
    }

    public abstract partial class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public sealed partial class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting => !m_Predicate();
    }

    public sealed partial class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting => m_Predicate();
    }

    /// <summary>An operation that completes over frames; the stand-in's loaders set isDone when their work ends.</summary>
    public partial class AsyncOperation : YieldInstruction
    {
        bool m_IsDone;
        Action<AsyncOperation> m_Completed;
        public bool isDone => m_IsDone;
        /// <summary>
        /// Progress is only ever 0 or 1 here, while Unity reports the fraction done in between.
        /// </summary>
        public virtual float progress => m_IsDone ? 1f : 0f;

        public event Action<AsyncOperation> completed
        {
            add { if (m_IsDone) value(this); else m_Completed += value; }
            remove { m_Completed -= value; }
        }

        /// <summary>Marks the operation done and raises completed.</summary>
        protected internal void SetDone()
        {
            if (m_IsDone) return;
            m_IsDone = true;
            m_Completed?.Invoke(this);
            m_Completed = null;
        }
    }
}
