// Stand-in for the DOTween tween library (DG.Tweening): tweens, tweeners and sequences that move values on the
// engine stand-in's frame loop (every ease runs linear), with delay, loops, callbacks and kill/complete.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, InQuad, OutQuad, InCubic, OutCubic, OutQuint, OutBack, OutElastic }
    public enum LoopType { Restart, Yoyo }
    public enum RotateMode { Fast }

    public abstract class Tween
    {
        public object id;
        internal object target;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool active = true;
        internal bool started;
        internal bool completed;
        internal Sequence owner;
        internal float delayDone;
        internal float position;
        internal TweenCallback onComplete, onStart;

        internal abstract float LoopDuration { get; }
        /// <summary>Length of all loops; infinite for endless loops (inside a sequence, one loop).</summary>
        internal float Lifetime => loops < 0 ? (owner != null ? LoopDuration : float.PositiveInfinity) : LoopDuration * Math.Max(1, loops);
        internal abstract void Startup();
        /// <summary>Shows the tween at the given loop and fraction (0..1) of that loop.</summary>
        internal abstract void Render(int loop, float fraction);

        internal bool TargetGone => target is UnityEngine.Object o && o == null;

        /// <summary>Moves the tween by the frame's seconds: first its delay, then its timeline.</summary>
        internal void Advance(float seconds)
        {
            if (!active || completed) return;
            if (delayDone < delay)
            {
                delayDone += seconds;
                if (delayDone < delay) return;
                seconds = delayDone - delay;
                delayDone = delay;
            }
            GoTo(position + seconds);
        }

        /// <summary>Places the tween at the given time after its delay; OnStart on the first move, OnComplete at the end.</summary>
        internal void GoTo(float to)
        {
            if (!active) return;
            if (!started)
            {
                started = true;
                Startup();
                onStart?.Invoke();
                if (!active) return;
            }
            float life = Lifetime, dur = LoopDuration;
            if (to < 0f) to = 0f;
            bool end = to >= life;
            if (end) to = life;
            if (to < position) completed = false;
            position = to;
            int loop; float fraction;
            if (dur <= 0f || end) { loop = dur <= 0f ? 0 : Math.Max(1, loops) - 1; fraction = 1f; }
            else { loop = (int)(to / dur); fraction = (to - loop * dur) / dur; }
            Render(loop, fraction);
            if (end && !completed && active)
            {
                completed = true;
                onComplete?.Invoke();
                if (owner == null) Die();
            }
        }

        /// <summary>Brings the tween to its end value and calls OnComplete when not done yet.</summary>
        internal void Finish()
        {
            if (!active || completed) return;
            if (float.IsInfinity(Lifetime))
            {
                if (!started) { started = true; Startup(); onStart?.Invoke(); }
                Render(0, 1f);
                completed = true;
                onComplete?.Invoke();
                if (owner == null) Die();
                return;
            }
            delayDone = delay;
            GoTo(Lifetime);
        }

        internal virtual void Die()
        {
            if (!active) return;
            active = false;
            DOTween.Remove(this);
        }
    }

    public abstract class Tweener : Tween
    {
        internal float duration;
        internal Action capture;
        internal Action<float> apply;

        internal override float LoopDuration => duration;
        internal override void Startup() => capture();
        internal override void Render(int loop, float fraction)
        {
            if (loopType == LoopType.Yoyo && loop % 2 == 1) fraction = 1f - fraction;
            apply(fraction);
        }
    }

    public sealed class Sequence : Tween
    {
        readonly List<(float at, Tween tween)> items = new List<(float, Tween)>();

        internal override float LoopDuration
        {
            get
            {
                float d = 0f;
                foreach (var (at, t) in items) d = Math.Max(d, at + t.delay + t.Lifetime);
                return d;
            }
        }
        internal override void Startup() { }
        internal override void Render(int loop, float fraction)
        {
            float time = (loopType == LoopType.Yoyo && loop % 2 == 1 ? 1f - fraction : fraction) * LoopDuration;
            foreach (var (at, t) in items)
            {
                if (!t.active || t.TargetGone) continue;
                float local = time - at - t.delay;
                if (local < 0f && !t.started) continue;
                t.GoTo(local);
            }
        }

        internal void Add(float at, Tween t)
        {
            if (t == null || !t.active || t.owner != null) return;
            DOTween.Remove(t);
            t.owner = this;
            items.Add((at, t));
        }
        internal void AddAppend(Tween t) => Add(LoopDuration, t);
        internal override void Die()
        {
            if (!active) return;
            base.Die();
            foreach (var (_, t) in items) t.Die();
        }
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct NoOptions { }
}

namespace DG.Tweening.Core.Enums
{
    // src/ imports this namespace and uses none of its types: one keeps it present.
    public enum UpdateMode { Update }
}
