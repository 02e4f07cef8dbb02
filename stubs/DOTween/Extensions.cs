// Stand-in for DOTween's extension classes: settings and callbacks on tweens (TweenSettingsExtensions), control of
// running tweens (TweenExtensions) and the shortcut tweens on engine objects (ShortcutExtensions, ShortcutExtensions46).
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        /// <summary>
        /// The ease argument is ignored in this stub, unlike DOTween, which stores it and applies
        /// it to the tween's progress.
        /// </summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween => t;
        public static T SetDelay<T>(this T t, float delay) where T : Tween { if (t != null) t.delay = delay; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { if (t != null) t.loops = loops == 0 ? 1 : loops; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { if (t != null) { t.loops = loops == 0 ? 1 : loops; t.loopType = loopType; } return t; }
        public static T SetId<T>(this T t, object id) where T : Tween { if (t != null) t.id = id; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onComplete = action; return t; }
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onStart = action; return t; }

        public static Sequence Append(this Sequence s, Tween t) { s?.AddAppend(t); return s; }
        public static Sequence Insert(this Sequence s, float atPosition, Tween t) { s?.Add(atPosition, t); return s; }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.active) return;
            if (t.owner != null) { t.Die(); return; }
            if (complete) t.Finish();
            t.Die();
        }
        public static void Complete(this Tween t)
        {
            if (t == null || !t.active || t.owner != null) return;
            t.Finish();
        }
        public static bool IsActive(this Tween t) => t != null && t.active;
        public static bool IsPlaying(this Tween t) => t != null && t.active && !t.completed;
    }

    public static class ShortcutExtensions
    {
        static TweenerCore<Vector3, Vector3, NoOptions> V3(Transform target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
            => DOTween.Make(getter, setter, endValue, duration, DOTween.Lerp, target);
        static TweenerCore<float, float, NoOptions> F(Object target, DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
            => DOTween.Make(getter, setter, endValue, duration, DOTween.Lerp, target);

        public static TweenerCore<Vector3, Vector3, NoOptions> DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
            => V3(target, () => target.position, v => target.position = Snap(v, snapping), endValue, duration);
        public static TweenerCore<Vector3, Vector3, NoOptions> DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
            => V3(target, () => target.localPosition, v => target.localPosition = Snap(v, snapping), endValue, duration);
        public static TweenerCore<float, float, NoOptions> DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
            => F(target, () => target.localPosition.x, v => { var p = target.localPosition; p.x = Snap(v, snapping); target.localPosition = p; }, endValue, duration);
        public static TweenerCore<float, float, NoOptions> DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
            => F(target, () => target.localPosition.y, v => { var p = target.localPosition; p.y = Snap(v, snapping); target.localPosition = p; }, endValue, duration);
        public static TweenerCore<Vector3, Vector3, NoOptions> DOScale(this Transform target, Vector3 endValue, float duration)
            => V3(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        public static TweenerCore<Vector3, Vector3, NoOptions> DOScale(this Transform target, float endValue, float duration)
            => target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        public static TweenerCore<float, float, NoOptions> DOScaleY(this Transform target, float endValue, float duration)
            => F(target, () => target.localScale.y, v => { var s = target.localScale; s.y = v; target.localScale = s; }, endValue, duration);

        /// <summary>Turns the local angles; RotateMode.Fast takes the short way round on each axis.</summary>
        public static TweenerCore<Vector3, Vector3, NoOptions> DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            var t = new TweenerCore<Vector3, Vector3, NoOptions> { duration = duration, target = target };
            Vector3 start = Vector3.zero, end = endValue;
            // The mode argument is ignored in this stub: each axis always turns the short way, at
            // most 180 degrees. DOTween does the same for RotateMode.Fast, but its other modes,
            // such as FastBeyond360, can turn further.
            t.capture = () =>
            {
                start = target.localEulerAngles;
                end = new Vector3(start.x + Turn(endValue.x - start.x), start.y + Turn(endValue.y - start.y), start.z + Turn(endValue.z - start.z));
            };
            t.apply = f => target.localEulerAngles = DOTween.Lerp(start, end, f);
            return DOTween.Add(t);
        }
        internal static float Snap(float v, bool snapping) => snapping ? Mathf.Round(v) : v;
        internal static Vector3 Snap(Vector3 v, bool snapping) => snapping ? new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z)) : v;
        static float Turn(float d) { d %= 360f; if (d > 180f) d -= 360f; else if (d < -180f) d += 360f; return d; }

        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);
    }

    public static class ShortcutExtensions46
    {
        public static TweenerCore<float, float, NoOptions> DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false)
            => DOTween.Make(() => target.anchoredPosition.x, v => { var p = target.anchoredPosition; p.x = ShortcutExtensions.Snap(v, snapping); target.anchoredPosition = p; }, endValue, duration, DOTween.Lerp, target);
        public static TweenerCore<float, float, NoOptions> DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
            => DOTween.Make(() => target.anchoredPosition.y, v => { var p = target.anchoredPosition; p.y = ShortcutExtensions.Snap(v, snapping); target.anchoredPosition = p; }, endValue, duration, DOTween.Lerp, target);
        public static TweenerCore<Color, Color, NoOptions> DOColor(this Graphic target, Color endValue, float duration)
            => DOTween.Make(() => target.color, c => target.color = c, endValue, duration, DOTween.Lerp, target);
    }
}
