// Stand-in for DOTween (DG.Tweening): Vector3 tweens run on PlayerLoop.LateUpdate in scaled time.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
    public delegate void TweenCallback();

    public class Tween
    {
        internal float delay, duration, elapsed;
        internal TweenCallback onComplete;
        /// <summary>The tween is dropped once its target is destroyed.</summary>
        internal Object target;
        internal bool started;
    }

    public class Tweener : Tween
    {
        internal DOGetter<Vector3> getter;
        internal DOSetter<Vector3> setter;
        internal Vector3 from, to;
    }

    public static class DOTween
    {
        static readonly List<Tweener> running = new List<Tweener>();
        static bool hooked;

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            // Updates are driven from PlayerLoop.LateUpdate here, whereas DOTween by default
            // updates its tweens in Update.
            if (!hooked) { hooked = true; PlayerLoop.LateUpdate += Update; }
            Tweener t = new Tweener { getter = getter, setter = setter, to = endValue, duration = duration };
            running.Add(t);
            return t;
        }

        /// <summary>The start value is read when the delay has passed; OnComplete fires once at the end.</summary>
        static void Update()
        {
            float dt = Time.deltaTime;
            foreach (Tweener t in running.ToArray())
            {
                if (!ReferenceEquals(t.target, null) && t.target == null) { running.Remove(t); continue; }
                t.elapsed += dt;
                if (t.elapsed < t.delay) continue;
                if (!t.started) { t.started = true; t.from = t.getter(); }
                float p = t.duration <= 0 ? 1 : System.Math.Min(1f, (t.elapsed - t.delay) / t.duration);
                // Progress is applied linearly here, unlike DOTween, whose default ease is
                // OutQuad.
                t.setter(Vector3.Lerp(t.from, t.to, p));
                if (p < 1) continue;
                running.Remove(t);
                if (t.onComplete != null) t.onComplete();
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            Tweener t = DOTween.To(() => target.localPosition, p => target.localPosition = p, endValue, duration);
            t.target = target;
            return t;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }
    }
}
