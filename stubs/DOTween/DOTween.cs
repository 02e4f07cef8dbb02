// Stand-in for DOTween's entry class (DG.Tweening.DOTween): creates tweens and sequences, kills them by id or
// target, and advances every running tween once a frame from UnityEngine.EngineLoop.Frame.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        static readonly List<Tween> running = new List<Tween>();
        static int lastFrame;

        internal static T Add<T>(T t) where T : Tween
        {
            // Subscribing again after removing keeps one subscription, also after EngineLoop.Reset cleared it.
            EngineLoop.Frame -= Update;
            EngineLoop.Frame += Update;
            // A frame count that went back means EngineLoop.Reset ran: the tweens of before are forgotten.
            if (Time.frameCount < lastFrame) running.Clear();
            lastFrame = Time.frameCount;
            running.Add(t);
            return t;
        }
        internal static void Remove(Tween t) => running.Remove(t);

        static void Update(float seconds)
        {
            lastFrame = Time.frameCount;
            foreach (var t in running.ToArray())
            {
                if (!t.active) continue;
                if (t.TargetGone) { t.active = false; running.Remove(t); continue; }
                // As the library's safe mode: a tween whose getter, setter or callback fails (a target gone that it
                // does not hold as its target) is killed, the error not logged under the default log behaviour.
                try { t.Advance(seconds); }
                catch (Exception) { t.Die(); }
            }
        }

        internal static TweenerCore<T, T, NoOptions> Make<T>(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp, object target = null)
        {
            var t = new TweenerCore<T, T, NoOptions> { duration = duration, target = target };
            T start = default;
            t.capture = () => start = getter();
            t.apply = f => setter(lerp(start, endValue, f));
            return Add(t);
        }

        internal static float Lerp(float a, float b, float f) => a + (b - a) * f;
        internal static Vector2 Lerp(Vector2 a, Vector2 b, float f) => new Vector2(Lerp(a.x, b.x, f), Lerp(a.y, b.y, f));
        internal static Vector3 Lerp(Vector3 a, Vector3 b, float f) => new Vector3(Lerp(a.x, b.x, f), Lerp(a.y, b.y, f), Lerp(a.z, b.z, f));
        internal static Color Lerp(Color a, Color b, float f) => new Color(Lerp(a.r, b.r, f), Lerp(a.g, b.g, f), Lerp(a.b, b.b, f), Lerp(a.a, b.a, f));
        static long Lerp(long a, long b, float f) => f >= 1f ? b : a + (long)Math.Round((b - a) * (double)f);

        public static TweenerCore<float, float, NoOptions> To(DOSetter<float> setter, float startValue, float endValue, float duration)
            => Make(() => startValue, setter, endValue, duration, Lerp);
        public static TweenerCore<long, long, NoOptions> To(DOGetter<long> getter, DOSetter<long> setter, long endValue, float duration)
            => Make(getter, setter, endValue, duration, Lerp);
        public static TweenerCore<Vector2, Vector2, NoOptions> To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
            => Make(getter, setter, endValue, duration, Lerp);
        public static TweenerCore<Color, Color, NoOptions> ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
        {
            var t = new TweenerCore<Color, Color, NoOptions> { duration = duration };
            float start = 0f;
            t.capture = () => start = getter().a;
            t.apply = f => { var c = getter(); c.a = Lerp(start, endValue, f); setter(c); };
            return Add(t);
        }

        public static Sequence Sequence() => Add(new Sequence());

        /// <summary>Kills every tween whose id or target equals the given object; returns how many.</summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            if (targetOrId == null) return 0;
            int n = 0;
            foreach (var t in running.ToArray())
            {
                if (!t.active || !(targetOrId.Equals(t.id) || targetOrId.Equals(t.target))) continue;
                if (complete) t.Finish();
                t.Die();
                n++;
            }
            return n;
        }
    }
}
