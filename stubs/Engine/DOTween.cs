// A small replacement of DOTween (namespace DG.Tweening) for the engine stand-in: only the members
// the game calls. Tweens really move, scale and jump their Transform over frames. As in the real
// library, a tween starts on the update after its creation and reads its start value when it
// starts (after its delay); the default ease is OutQuad. Tweens are driven each frame, with
// Time.deltaTime, by a behaviour of their own on a hidden object created on first use and kept
// across scene loads. An exception thrown in a callback is logged and the tween goes on; a tween
// whose target Transform was destroyed is dropped silently.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    // OutQuad is not named by the game: it is the default ease, as in the real library.
    public enum Ease { Linear, OutQuad, OutCubic }

    public abstract class Tween
    {
        internal float delay;
        internal Ease ease = Ease.OutQuad;
        // SetUpdate(true): unscaled time. The game never scales time, so both run on Time.deltaTime.
        internal bool isIndependentUpdate;
        internal bool paused, killed, started;
        internal TweenCallback onPlay, onComplete;
        internal readonly int createdFrame = Time.frameCount;
        float waited;

        internal virtual bool Gone { get { return killed; } }

        // Advances the tween by dt: returns the time left over when it completes, or -1 while it runs.
        internal float Step(float dt)
        {
            if (!started)
            {
                waited += dt;
                if (waited < delay) return -1;
                dt = waited - delay;
                started = true;
                Begin();
                Fire(onPlay);
            }
            float left = Run(dt);
            if (left >= 0) Fire(onComplete);
            return left;
        }

        internal abstract void Begin();
        internal abstract float Run(float dt);

        internal static void Fire(TweenCallback callback)
        {
            if (callback == null) return;
            try { callback(); }
            catch (System.Exception e) { Debug.LogException(e); }
        }

        internal static float Evaluate(Ease ease, float t)
        {
            float u = 1 - t;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.OutCubic: return 1 - u * u * u;
                default: return 1 - u * u;
            }
        }
    }

    // One value of one Transform, from the value read at its start to its end value.
    public class Tweener : Tween
    {
        internal readonly Transform target;
        readonly float duration;
        readonly System.Action begin;
        readonly System.Action<float> apply;
        float elapsed;

        internal Tweener(Transform target, float duration, System.Action begin, System.Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
            this.apply = apply;
            DOTween.Add(this);
        }

        // Unity's Object equality: true once the target is destroyed.
        internal override bool Gone { get { return killed || target == null; } }

        internal override void Begin() { begin(); }

        internal override float Run(float dt)
        {
            elapsed += dt;
            float p = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1;
            apply(Evaluate(ease, p));
            return elapsed >= duration ? elapsed - duration : -1;
        }
    }

    // Appended tweens run one after another, each after its own delay.
    public sealed class Sequence : Tween
    {
        readonly List<Tween> tweens = new List<Tween>();
        int index;

        internal Sequence() { DOTween.Add(this); }

        public Sequence Append(Tween t)
        {
            DOTween.Remove(t);
            tweens.Add(t);
            return this;
        }

        internal override void Begin() { }

        internal override float Run(float dt)
        {
            for (; index < tweens.Count; index++)
            {
                Tween t = tweens[index];
                if (t.Gone) continue;
                float left = t.Step(dt);
                if (left < 0) return -1;
                dt = left;
            }
            return dt;
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent driver;

        public static Sequence Sequence() { return new DG.Tweening.Sequence(); }

        public static void PauseAll() { foreach (Tween t in tweens) t.paused = true; }

        public static void PlayAll() { foreach (Tween t in tweens) t.paused = false; }

        internal static void Add(Tween t)
        {
            // A driver is made on first use, and again after Host.Reset, which forgets the objects
            // of an earlier run: that run's tweens go with it.
            if (driver == null || !Host.roots.Contains(driver.transform))
            {
                tweens.Clear();
                var go = new GameObject("[DOTween]");
                driver = go.AddComponent<DOTweenComponent>();
                Object.DontDestroyOnLoad(go);
            }
            tweens.Add(t);
        }

        internal static void Remove(Tween t) { tweens.Remove(t); }

        internal static void Kill(Transform target)
        {
            foreach (Tween t in tweens)
                if (t is Tweener w && (object)w.target == target) t.killed = true;
            tweens.RemoveAll(t => t.killed);
        }

        internal static void Update(float dt)
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (t.Gone) { tweens.Remove(t); continue; }
                if (t.paused || t.createdFrame == Time.frameCount) continue;
                if (t.Step(dt) >= 0) tweens.Remove(t);
            }
        }
    }

    sealed class DOTweenComponent : MonoBehaviour
    {
        void Update() { DOTween.Update(Time.deltaTime); }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
        {
            Vector3 from = default(Vector3);
            return new Tweener(t, duration, () => from = t.localScale,
                p => t.localScale = from + (endValue - from) * p);
        }

        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration)
        {
            Vector3 from = default(Vector3);
            return new Tweener(t, duration, () => from = t.localPosition,
                p => t.localPosition = from + (endValue - from) * p);
        }

        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration)
        {
            float from = 0;
            return new Tweener(t, duration, () => from = t.localPosition.x, p =>
            {
                Vector3 v = t.localPosition;
                v.x = from + (endValue - from) * p;
                t.localPosition = v;
            });
        }

        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration)
        {
            float from = 0;
            return new Tweener(t, duration, () => from = t.localPosition.y, p =>
            {
                Vector3 v = t.localPosition;
                v.y = from + (endValue - from) * p;
                t.localPosition = v;
            });
        }

        // The scale swings vibrato half-waves around its start, towards punch and (times
        // elasticity) away from it, fading out to end on the start scale.
        public static Tweener DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato, float elasticity)
        {
            Vector3 from = default(Vector3);
            return new Tweener(t, duration, () => from = t.localScale, p =>
            {
                float swing = Mathf.Sin(p * Mathf.PI * vibrato);
                if (swing < 0) swing *= elasticity;
                t.localScale = p >= 1 ? from : from + punch * (swing * (1 - p));
            });
        }

        // World position: x and z go straight to the end, y too, plus numJumps arcs of height
        // jumpPower.
        public static Tweener DOJump(this Transform t, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            Vector3 from = default(Vector3);
            return new Tweener(t, duration, () => from = t.position, p =>
            {
                Vector3 v = from + (endValue - from) * p;
                float f = p * numJumps;
                f -= (int)f;
                v.y += 4 * jumpPower * f * (1 - f);
                t.position = v;
            });
        }

        public static void DOKill(this Transform t) { DOTween.Kill(t); }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }

        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }

        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.isIndependentUpdate = isIndependentUpdate;
            return t;
        }

        public static T OnPlay<T>(this T t, TweenCallback action) where T : Tween { t.onPlay = action; return t; }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }
}
