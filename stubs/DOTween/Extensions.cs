// Stands in for DOTween's DOTween class, settings extensions and Transform shortcuts (DG.Tweening).
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        /// <summary>Accepted and ignored: the stand-in has no pooling and no log levels.</summary>
        public static void Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null) { }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            float from = 0f, change = 0f;
            return new Tweener(duration,
                t => { from = getter(); change = t.isRelative ? endValue : endValue - from; },
                p => setter(from + change * p));
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Vector(getter, setter, endValue, duration, false);
        }

        public static Sequence Sequence() { return new Sequence(); }

        /// <summary>With angles set, each axis turns the short way round (DOTween's fast rotation).</summary>
        internal static Tweener Vector(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration, bool angles)
        {
            Vector3 from = default(Vector3), change = default(Vector3);
            return new Tweener(duration,
                t =>
                {
                    from = getter();
                    change = t.isRelative ? endValue : endValue - from;
                    if (angles && !t.isRelative)
                        change = new Vector3(Shortest(change.x), Shortest(change.y), Shortest(change.z));
                },
                p => setter(from + change * p));
        }

        static float Shortest(float degrees)
        {
            degrees %= 360f;
            if (degrees > 180f) degrees -= 360f;
            if (degrees < -180f) degrees += 360f;
            return degrees;
        }
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>-1 loops forever; 0 plays once.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            if (t == null)
                return t;
            t.loops = loops == 0 ? 1 : loops < 0 ? -1 : loops;
            t.loopType = loopType;
            return t;
        }

        /// <summary>The end value is taken as an offset from the start value.</summary>
        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween
        {
            if (t != null)
                t.isRelative = isRelative;
            return t;
        }

        /// <summary>Runs when the tween is killed: at its end, or when Kill cuts it short.</summary>
        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null)
                t.onKill = action;
            return t;
        }

        internal static T SetTarget<T>(this T t, Object target) where T : Tween
        {
            t.target = target;
            t.hasTarget = true;
            return t;
        }
    }

    public static class TweenExtensions
    {
        /// <summary>
        /// Stops the tween (complete: shows its end first) and runs its OnKill. A null or dead
        /// tween and a tween inside a sequence are left alone.
        /// </summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || t.killed || t.sequence != null)
                return;
            if (complete && t.loops >= 0 && !t.TargetGone)
                t.Goto(t.Duration());
            var sequence = t as Sequence;
            if (sequence != null)
                sequence.KillChildren();
            t.DoKill(true);
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Vector(() => target.position, v => target.position = v, endValue, duration, false).SetTarget(target);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            return DOTween.To(() => target.position.x, x => { var p = target.position; p.x = x; target.position = p; }, endValue, duration).SetTarget(target);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return DOTween.To(() => target.position.y, y => { var p = target.position; p.y = y; target.position = p; }, endValue, duration).SetTarget(target);
        }

        /// <summary>Turns to the euler angles endValue, each axis the short way round.</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Vector(() => target.eulerAngles, v => target.eulerAngles = v, endValue, duration, true).SetTarget(target);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Vector(() => target.localScale, v => target.localScale = v, endValue, duration, false).SetTarget(target);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return DOTween.To(() => target.localScale.y, y => { var s = target.localScale; s.y = y; target.localScale = s; }, endValue, duration).SetTarget(target);
        }
    }
}
