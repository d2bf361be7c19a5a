// Stand-in for the DOTween tweening library (DG.Tweening): the tweens, settings and sequences that
// the game uses, advanced every frame on game time by a behaviour of their own.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only Linear exists here, while DOTween has many more eases; a tween left unset eases out as
    /// t·(2−t), like DOTween's default OutQuad.
    /// </summary>
    public enum Ease { Linear }

    public class Tween
    {
        internal object id;
        internal float delay;
        internal int loops = 1;
        internal bool paused, linear;
        internal TweenCallback onComplete;
        int loopsDone;
        float delayLeft;
        bool started;

        // The delay, then one pass; the time left over once the tween is done, else -1.
        internal float Step(float dt)
        {
            if (!started) delayLeft = delay;
            started = true;
            if (delayLeft > 0)
            {
                delayLeft -= dt;
                if (delayLeft > 0) return -1;
                dt = -delayLeft;
                delayLeft = 0;
            }
            float rest = Pass(dt);
            if (rest < 0) return -1;
            if (loops < 0 || ++loopsDone < loops)
            {
                Restart();
                return -1;
            }
            if (onComplete != null) onComplete();
            return rest;
        }

        internal virtual float Pass(float dt) { return dt; }
        internal virtual void Restart() { }
        internal virtual bool Alive() { return true; }

        internal void Rewind()
        {
            loopsDone = 0;
            started = false;
            Restart();
        }
    }

    public class Tweener : Tween
    {
        internal UnityEngine.Object target;
        internal float duration;
        internal Action begin;
        internal Action<float> apply;
        float elapsed;
        bool begun;

        internal override float Pass(float dt)
        {
            // The start value is read when the tween starts, after its delay.
            if (!begun) begin();
            begun = true;
            elapsed += dt;
            float t = duration > 0 ? Math.Min(1, elapsed / duration) : 1;
            apply(linear ? t : t * (2 - t));
            return elapsed + 1e-5f >= duration ? Math.Max(0, elapsed - duration) : -1;
        }

        internal override void Restart()
        {
            elapsed = 0;
        }

        internal override bool Alive() { return target != null; }
    }

    public class Sequence : Tween
    {
        List<Tween> items = new List<Tween>();
        int current;

        public Sequence Append(Tween t)
        {
            DOTween.running.Remove(t);
            items.Add(t);
            return this;
        }

        internal override float Pass(float dt)
        {
            for (; current < items.Count; current++)
            {
                dt = items[current].Step(dt);
                if (dt < 0) return -1;
            }
            return dt;
        }

        internal override void Restart()
        {
            current = 0;
            foreach (Tween t in items) t.Rewind();
        }

        internal override bool Alive() { return items.All(t => t.Alive()); }
    }

    public static class DOTween
    {
        internal static List<Tween> running = new List<Tween>();
        static DOTweenComponent driver;

        internal static T Add<T>(T t) where T : Tween
        {
            if (driver == null)
            {
                running.Clear();
                GameObject go = new GameObject("[DOTween]");
                driver = go.AddComponent<DOTweenComponent>();
                UnityEngine.Object.DontDestroyOnLoad(go);
            }
            running.Add(t);
            return t;
        }

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        /// <summary>
        /// Here Pause and Play match tweens by id only and return nothing; DOTween's versions also
        /// match a tween's target and return the number of tweens affected.
        /// </summary>
        public static void Pause(object id)
        {
            foreach (Tween t in running.Where(t => Equals(t.id, id))) t.paused = true;
        }

        public static void Play(object id)
        {
            foreach (Tween t in running.Where(t => Equals(t.id, id))) t.paused = false;
        }
    }

    public class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            foreach (Tween t in DOTween.running.ToList())
            {
                // A tween whose target is gone is dropped without its callbacks.
                if (!t.Alive() || (!t.paused && t.Step(Time.deltaTime) >= 0)) DOTween.running.Remove(t);
            }
        }
    }

    public static class ShortcutExtensions
    {
        static Tweener To(UnityEngine.Object target, float duration, Action begin, Action<float> apply)
        {
            return DOTween.Add(new Tweener { target = target, duration = duration, begin = begin, apply = apply });
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            float start = 0;
            return To(target, duration, () => start = target.color.a, t =>
            {
                Color c = target.color;
                target.color = new Color(c.r, c.g, c.b, start + (endValue - start) * t);
            });
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = Vector3.zero;
            return To(target, duration, () => start = target.position, t => target.position = start + (endValue - start) * t);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            float start = 0;
            return To(target, duration, () => start = target.position.x, t =>
            {
                Vector3 p = target.position;
                target.position = new Vector3(start + (endValue - start) * t, p.y, p.z);
            });
        }

        // Shakes the scale by punch, fading over the duration, and ends on the start scale.
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato, float elasticity)
        {
            // elasticity is ignored here, unlike DOTween, where it sets how far the punch swings
            // back past the start scale.
            Vector3 start = Vector3.zero;
            Tweener tween = To(target, duration, () => start = target.localScale,
                t => target.localScale = start + punch * (float)(Math.Sin(t * Math.PI * vibrato) * (1 - t)));
            tween.linear = true;
            return tween;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.linear = ease == Ease.Linear; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }
}
