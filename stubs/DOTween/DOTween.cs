// Stand-in for Demigiant DOTween (namespace DG.Tweening: DOTween, Tween, Tweener, Sequence, the callbacks,
// Ease, LoopType and the shortcut extension methods the game calls, incl. the UI module's) (DOTween is not
// on this machine; README, "Stand-ins"). Tweens really run: a hidden driver object, made on first use, moves
// every active tween on in its Update by Time.deltaTime (unscaled time when asked). As in DOTween: a tweener
// reads its start value when it starts (first update after any delay), the default ease is OutQuad (Linear in
// a sequence), a tween is killed on completion (autoKill), loops of -1 repeat for ever, Kill(true) jumps to
// the end first, and a tween whose target was destroyed, or whose setter throws, is killed (safe mode).
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>The hidden object whose Update moves the tweens on.</summary>
    public class DOTweenComponent : MonoBehaviour
    {
        void Update() => DOTween.Step(Time.deltaTime, Time.unscaledDeltaTime);
    }
}

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);

    public enum LoopType { Restart = 0, Yoyo = 1, Incremental = 2 }
    public enum Ease
    {
        Unset = 0, Linear = 1, InSine = 2, OutSine = 3, InOutSine = 4, InQuad = 5, OutQuad = 6, InOutQuad = 7,
        InCubic = 8, OutCubic = 9, InOutCubic = 10, InQuart = 11, OutQuart = 12, InOutQuart = 13, InQuint = 14,
        OutQuint = 15, InOutQuint = 16, InExpo = 17, OutExpo = 18, InOutExpo = 19, InCirc = 20, OutCirc = 21,
        InOutCirc = 22, InElastic = 23, OutElastic = 24, InOutElastic = 25, InBack = 26, OutBack = 27, InOutBack = 28,
        InBounce = 29, OutBounce = 30, InOutBounce = 31, Flash = 32, InFlash = 33, OutFlash = 34, InOutFlash = 35,
    }

    public static class DOTween
    {
        static readonly List<Tween> s_Active = new List<Tween>();
        static DOTweenComponent s_Driver;
        public static Ease defaultEaseType = Ease.OutQuad;
        public static bool defaultAutoKill = true;
        public static float timeScale = 1f;

        internal static void Add(Tween t)
        {
            if (!s_Driver)
            {
                s_Active.Clear();
                var go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                s_Driver = go.AddComponent<DOTweenComponent>();
            }
            s_Active.Add(t);
        }
        internal static void Remove(Tween t) => s_Active.Remove(t);

        internal static void Step(float deltaTime, float unscaledDeltaTime)
        {
            foreach (var t in s_Active.ToArray())
                if (t.active && t.sequenceParent == null) t.Advance((t.isIndependentUpdate ? unscaledDeltaTime : deltaTime) * timeScale * t.timeScale);
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
            new TweenerCore<float>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t);
        public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration) =>
            new TweenerCore<Vector2>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t);
        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration) =>
            new TweenerCore<Vector3>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t);
        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration) =>
            new TweenerCore<Color>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t);

        public static Sequence Sequence() => new Sequence();

        /// <summary>Kills the tweens with this target (or id); with complete they reach their end first.</summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            var found = s_Active.Where(t => t.sequenceParent == null && (Equals(t.target, targetOrId) || Equals(t.id, targetOrId))).ToList();
            foreach (var t in found) t.Kill(complete);
            return found.Count;
        }
        /// <summary>
        /// withCallbacks is ignored here too, as in Tween.Complete.
        /// </summary>
        public static int Complete(object targetOrId, bool withCallbacks = false)
        {
            var found = s_Active.Where(t => t.sequenceParent == null && (Equals(t.target, targetOrId) || Equals(t.id, targetOrId))).ToList();
            foreach (var t in found) t.Complete();
            return found.Count;
        }
        public static int Pause(object targetOrId) => Each(targetOrId, t => t.Pause());
        public static int Play(object targetOrId) => Each(targetOrId, t => t.Play());
        static int Each(object targetOrId, Action<Tween> a)
        {
            var found = s_Active.Where(t => t.sequenceParent == null && (Equals(t.target, targetOrId) || Equals(t.id, targetOrId))).ToList();
            found.ForEach(a);
            return found.Count;
        }

        internal static float Evaluate(Ease ease, float t)
        {
            const float c1 = 1.70158f, c3 = c1 + 1f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
                case Ease.OutSine: return Mathf.Sin(t * Mathf.PI / 2f);
                case Ease.InOutSine: return -(Mathf.Cos(Mathf.PI * t) - 1f) / 2f;
                case Ease.InQuad: return t * t;
                case Ease.OutQuad: return 1f - (1f - t) * (1f - t);
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : 1f - Mathf.Pow(-2f * t + 2f, 2f) / 2f;
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: return 1f - Mathf.Pow(1f - t, 3f);
                case Ease.InOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - Mathf.Pow(-2f * t + 2f, 3f) / 2f;
                case Ease.InQuart: return Mathf.Pow(t, 4f);
                case Ease.OutQuart: return 1f - Mathf.Pow(1f - t, 4f);
                case Ease.InOutQuart: return t < 0.5f ? 8f * Mathf.Pow(t, 4f) : 1f - Mathf.Pow(-2f * t + 2f, 4f) / 2f;
                case Ease.InQuint: return Mathf.Pow(t, 5f);
                case Ease.OutQuint: return 1f - Mathf.Pow(1f - t, 5f);
                case Ease.InOutQuint: return t < 0.5f ? 16f * Mathf.Pow(t, 5f) : 1f - Mathf.Pow(-2f * t + 2f, 5f) / 2f;
                case Ease.InExpo: return t == 0f ? 0f : Mathf.Pow(2f, 10f * t - 10f);
                case Ease.OutExpo: return t == 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
                case Ease.InCirc: return 1f - Mathf.Sqrt(1f - t * t);
                case Ease.OutCirc: return Mathf.Sqrt(1f - (t - 1f) * (t - 1f));
                case Ease.InBack: return c3 * t * t * t - c1 * t * t;
                case Ease.OutBack: return 1f + c3 * Mathf.Pow(t - 1f, 3f) + c1 * Mathf.Pow(t - 1f, 2f);
                case Ease.OutBounce: return Bounce(t);
                case Ease.InBounce: return 1f - Bounce(1f - t);
                // Eases without a case here (InOutExpo, InOutCirc, the Elastic and Flash eases,
                // InOutBack, InOutBounce) run as OutQuad in this stub. DOTween gives each of them
                // its own curve.
                default: return 1f - (1f - t) * (1f - t);
            }
        }
        static float Bounce(float t)
        {
            const float n1 = 7.5625f, d1 = 2.75f;
            if (t < 1f / d1) return n1 * t * t;
            if (t < 2f / d1) { t -= 1.5f / d1; return n1 * t * t + 0.75f; }
            if (t < 2.5f / d1) { t -= 2.25f / d1; return n1 * t * t + 0.9375f; }
            t -= 2.625f / d1; return n1 * t * t + 0.984375f;
        }
    }

    public abstract class Tween
    {
        public object target;
        public object id;
        public float timeScale = 1f;
        public bool isIndependentUpdate;
        public TweenCallback onPlay, onPause, onUpdate, onStepComplete, onComplete, onKill;
        internal TweenCallback onStart;
        internal Sequence sequenceParent;
        internal bool active = true, playing = true, started, autoKill = DOTween.defaultAutoKill;
        internal float delay, delayElapsed, duration, elapsed;
        internal int loops = 1, completedLoops;
        internal LoopType loopType = LoopType.Restart;
        internal Ease ease;

        protected Tween(Ease defaultEase, bool register)
        {
            ease = defaultEase;
            if (register) DOTween.Add(this);
        }

        /// <summary>Moves the tween on by dt seconds (a sequence moves its children itself).</summary>
        internal void Advance(float dt)
        {
            if (!active || !playing) return;
            if (delayElapsed < delay)
            {
                delayElapsed += dt;
                if (delayElapsed < delay) return;
                dt = delayElapsed - delay;
            }
            if (!StartIfNeeded()) return;
            GotoTime(elapsed + dt);
        }

        internal bool StartIfNeeded()
        {
            if (started) return true;
            started = true;
            if (!SafeCall(Startup)) return false;
            onStart?.Invoke();
            onPlay?.Invoke();
            return active;
        }

        internal void GotoTime(float time)
        {
            bool infinite = loops < 0;
            float total = infinite ? float.PositiveInfinity : duration * loops;
            elapsed = Mathf.Min(time, total);
            bool done = !infinite && elapsed >= total;
            int loop = duration <= 0f ? (done ? Math.Max(loops - 1, 0) : 0) : Mathf.Min((int)(elapsed / duration), infinite ? int.MaxValue : loops - 1);
            float pos = duration <= 0f ? 1f : (done ? duration : elapsed - loop * duration);
            while (completedLoops < loop)
            {
                // The loop that ended is finished exactly before the next one begins.
                if (!SafeCall(() => ApplyAt(completedLoops, duration))) return;
                completedLoops++;
                onStepComplete?.Invoke();
            }
            if (!SafeCall(() => ApplyAt(loop, pos))) return;
            onUpdate?.Invoke();
            if (done)
            {
                completedLoops = Math.Max(loops, 0);
                onStepComplete?.Invoke();
                onComplete?.Invoke();
                if (autoKill) Kill(false);
            }
        }

        bool SafeCall(Action a)
        {
            if (target is UnityEngine.Object o && o == null) { Kill(false); return false; }
            try { a(); return true; }
            catch (Exception e)
            {
                Debug.LogWarning("DOTween: a tween's target or setter failed, so the tween was killed: " + e.Message);
                Kill(false);
                return false;
            }
        }

        protected virtual void Startup() { }
        /// <summary>Sets the state for position pos (0..duration) of loop number loop.</summary>
        internal abstract void ApplyAt(int loop, float pos);

        internal float LoopPosition(int loop, float pos)
        {
            bool back = loopType == LoopType.Yoyo && loop % 2 == 1;
            return back ? duration - pos : pos;
        }

        public void Kill(bool complete = false)
        {
            if (!active) return;
            if (complete && loops >= 0) { GotoTime(duration * loops); if (!active) return; }
            active = false;
            DOTween.Remove(this);
            onKill?.Invoke();
        }
        public void Complete() => Complete(false);
        public void Complete(bool withCallbacks)
        {
            // withCallbacks is ignored in this stub, so completing a sequence always fires the
            // callbacks it passes on the way to its end. DOTween fires a sequence's internal
            // callbacks only when withCallbacks is true.
            if (!active || loops < 0) return;
            StartIfNeeded();
            GotoTime(duration * loops);
        }
        public void Pause() { if (active && playing) { playing = false; onPause?.Invoke(); } }
        public void Play() { if (active && !playing) { playing = true; onPlay?.Invoke(); } }
    }

    public abstract class Tweener : Tween
    {
        protected Tweener() : base(DOTween.defaultEaseType, true) { }
    }

    /// <summary>A tweener of one value of type T between its start (read when it starts) and its end.</summary>
    public class TweenerCore<T> : Tweener
    {
        readonly DOGetter<T> m_Getter;
        readonly DOSetter<T> m_Setter;
        readonly Func<T, T, float, T> m_Lerp;
        public T startValue, endValue;
        bool m_StartSet;
        internal bool isFrom, isRelative;

        internal TweenerCore(DOGetter<T> getter, DOSetter<T> setter, T end, float duration, Func<T, T, float, T> lerp)
        {
            m_Getter = getter; m_Setter = setter; endValue = end; this.duration = duration; m_Lerp = lerp;
        }

        protected override void Startup()
        {
            if (m_StartSet) return;
            T current = m_Getter();
            if (isRelative) endValue = Add(current, endValue);
            if (isFrom) { startValue = endValue; endValue = current; }
            else startValue = current;
            m_StartSet = true;
        }
        /// <summary>
        /// For Color, and any T other than float, Vector2 or Vector3, this returns b. A relative
        /// Color end is then just the given end, and Incremental loops of a Color tween head toward
        /// default(Color), since Diff gives default. DOTween adds the values instead.
        /// </summary>
        static T Add(T a, T b) =>
            typeof(T) == typeof(float) ? (T)(object)((float)(object)a + (float)(object)b)
            : typeof(T) == typeof(Vector3) ? (T)(object)((Vector3)(object)a + (Vector3)(object)b)
            : typeof(T) == typeof(Vector2) ? (T)(object)((Vector2)(object)a + (Vector2)(object)b) : b;

        internal override void ApplyAt(int loop, float pos)
        {
            float p = LoopPosition(loop, pos);
            float n = duration <= 0f ? 1f : Mathf.Clamp01(p / duration);
            T from = startValue, to = endValue;
            if (loopType == LoopType.Incremental && loop > 0)
            {
                for (int i = 0; i < loop; i++) { T span = Diff(to, from); from = to; to = Add(to, span); }
            }
            m_Setter(m_Lerp(from, to, DOTween.Evaluate(ease, n)));
        }
        T Diff(T a, T b) =>
            typeof(T) == typeof(float) ? (T)(object)((float)(object)a - (float)(object)b)
            : typeof(T) == typeof(Vector3) ? (T)(object)((Vector3)(object)a - (Vector3)(object)b)
            : typeof(T) == typeof(Vector2) ? (T)(object)((Vector2)(object)a - (Vector2)(object)b) : default;
    }

    /// <summary>Tweens and callbacks laid out on one timeline and played as one tween.</summary>
    public sealed class Sequence : Tween
    {
        readonly List<(float at, Tween tween, TweenCallback callback)> m_Items = new List<(float, Tween, TweenCallback)>();
        float m_LastAppendAt;
        float m_LastPos = -1f;

        internal Sequence() : base(Ease.Linear, true) { }

        public Sequence AppendInterval(float interval) { m_LastAppendAt = duration; duration += interval; return this; }
        public Sequence AppendCallback(TweenCallback callback) { m_Items.Add((duration, null, callback)); return this; }

        internal override void ApplyAt(int loop, float pos)
        {
            float p = LoopPosition(loop, pos);
            if (loop != m_CurrentLoop) { m_CurrentLoop = loop; m_LastPos = loopType == LoopType.Yoyo && loop % 2 == 1 ? duration + 1f : -1f; }
            bool forward = p >= m_LastPos;
            foreach (var (at, tween, callback) in m_Items.OrderBy(i => forward ? i.at : -i.at).ToList())
            {
                if (callback != null)
                {
                    bool crossed = forward ? at > m_LastPos && at <= p : at < m_LastPos && at >= p;
                    if (crossed) callback();
                    continue;
                }
                if (!tween.active) continue;
                float local = p - at - tween.delay;
                if (local < 0f && !tween.started) continue;
                if (!tween.StartIfNeeded()) continue;
                float total = tween.loops < 0 ? tween.duration : tween.duration * tween.loops;
                local = Mathf.Clamp(local, 0f, total);
                int l = tween.duration <= 0f ? 0 : Mathf.Min((int)(local / tween.duration), Math.Max(tween.loops, 1) - 1);
                tween.ApplyAt(l, local - l * tween.duration);
            }
            m_LastPos = p;
        }
        int m_CurrentLoop = -1;
    }

    public static class TweenSettingsExtensions
    {
        public static T SetTarget<T>(this T t, object target) where T : Tween { t.target = target; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops == 0 ? 1 : loops; t.loopType = loopType; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease == Ease.Unset ? DOTween.defaultEaseType : ease; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static Tweener From(this Tweener t)
        {
            var f = t.GetType().GetField("isFrom", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            f?.SetValue(t, true);
            return t;
        }
    }

    /// <summary>The shortcuts on Unity objects (DOTween's ShortcutExtensions and its UI module); the tween's
    /// target is the object, so DOKill on it kills them.</summary>
    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            DOTween.To(() => target.localScale, v => target.localScale = v, endValue, duration).SetTarget(target);
        public static Tweener DOColor(this Material target, Color endValue, float duration) =>
            DOTween.To(() => target.color, v => target.color = v, endValue, duration).SetTarget(target);
        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);

        // DOTweenModuleUI
        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false) =>
            DOTween.To(() => target.anchoredPosition, v => target.anchoredPosition = v, endValue, duration).SetTarget(target);
        public static Tweener DOColor(this UnityEngine.UI.Graphic target, Color endValue, float duration) =>
            DOTween.To(() => target.color, v => target.color = v, endValue, duration).SetTarget(target);
    }
}
