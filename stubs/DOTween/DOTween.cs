// Stand-in for DOTween (DG.Tweening): a tween moves its value over game time (ticked by the engine
// stand-in after the coroutines), then calls its OnComplete; sequences place tweens on a timeline.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, InQuad, OutQuad }
    public enum LoopType { Restart, Yoyo }
    public enum RotateMode { Fast, LocalAxisAdd }

    public abstract class Tween
    {
        internal float delay, duration, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        /// <summary>
        /// No ease set means Linear here, whereas DOTween's default ease is OutQuad, so tweens
        /// without SetEase move at an even rate.
        /// </summary>
        internal Ease ease;
        internal bool playing = true, started, killed, complete, isRelative, nested;
        internal TweenCallback onStart, onUpdate, onComplete;

        public bool IsPlaying() { return playing && !killed && !complete; }

        /// <summary>Moves the tween to the given time of its own timeline (delay excluded).</summary>
        internal abstract void Apply(float time);

        internal void Advance(float dt)
        {
            if (killed || complete || !playing) return;
            elapsed += dt;
            if (elapsed < delay) return;
            if (!started) { started = true; Begin(); onStart?.Invoke(); }
            float t = elapsed - delay;
            if (loops >= 0 && t >= duration * loops)
            {
                Apply(loops % 2 == 0 && loopType == LoopType.Yoyo ? 0f : duration);
                onUpdate?.Invoke();
                complete = true;
                onComplete?.Invoke();
                return;
            }
            float inLoop = duration > 0f ? t % duration : 0f;
            int loop = duration > 0f ? (int)(t / duration) : 0;
            Apply(loopType == LoopType.Yoyo && loop % 2 == 1 ? duration - inLoop : inLoop);
            onUpdate?.Invoke();
        }

        internal virtual void Begin() { }

        internal float Eased(float time)
        {
            float x = duration > 0f ? Mathf.Clamp01(time / duration) : 1f;
            switch (ease)
            {
                case Ease.InQuad: return x * x;
                case Ease.OutQuad: return x * (2f - x);
                default: return x;
            }
        }

        public void Kill(bool complete = false)
        {
            if (killed) return;
            if (complete && !this.complete) { Apply(duration); this.complete = true; onComplete?.Invoke(); }
            killed = true;
        }

        /// <summary>
        /// includeDelay is ignored: elapsed goes back to zero, so the delay always plays again,
        /// even when false asks DOTween to skip it.
        /// </summary>
        public void Restart(bool includeDelay = true)
        {
            elapsed = 0f;
            started = complete = killed = false;
            playing = true;
            if (!nested) DOTween.Add(this);
        }

        public bool IsComplete() { return complete; }

        /// <summary>Jumps to the end, calling OnComplete unless told not to.</summary>
        public void Complete(bool withCallbacks = true)
        {
            if (killed || complete) return;
            Apply(duration);
            complete = true;
            if (withCallbacks) onComplete?.Invoke();
        }
    }

    public class Tweener : Tween
    {
        internal Func<float, bool> setter;
        internal Action capture;

        internal override void Begin() { capture?.Invoke(); }
        internal override void Apply(float time) { setter(Eased(time)); }
    }

    public sealed class Sequence : Tween
    {
        private readonly List<(float at, Tween tween)> items = new List<(float, Tween)>();
        private float lastStart;

        private Sequence Place(float at, Tween t)
        {
            DOTween.Remove(t);
            t.nested = true;
            items.Add((at, t));
            duration = Math.Max(duration, at + t.delay + t.duration * Math.Max(t.loops, 1));
            return this;
        }

        public Sequence Append(Tween t) { lastStart = duration; return Place(duration, t); }
        public Sequence Join(Tween t) { return Place(lastStart, t); }
        public Sequence Insert(float atPosition, Tween t) { return Place(atPosition, t); }

        internal override void Apply(float time)
        {
            foreach (var item in items)
            {
                float local = time - item.at;
                if (local < 0f) continue;
                Tween t = item.tween;
                float step = local - t.elapsed;
                if (step > 0f) t.Advance(step);
            }
        }
    }

    public static class DOTween
    {
        private static readonly List<Tween> active = new List<Tween>();

        static DOTween()
        {
            GameLoop.afterCoroutines.Add(() => Tick(Time.deltaTime));
            GameLoop.resets.Add(active.Clear);
        }

        internal static void Add(Tween t) { if (!active.Contains(t)) active.Add(t); }
        internal static void Remove(Tween t) { active.Remove(t); }

        internal static void Tick(float dt)
        {
            foreach (Tween t in active.ToArray()) GameLoop.Guard(() => { try { t.Advance(dt); } catch { t.killed = true; throw; } });
            active.RemoveAll(t => t.killed || t.complete);
        }

        public static Sequence Sequence()
        {
            Sequence s = new Sequence();
            Add(s);
            return s;
        }

        internal static TweenerCore<T1, T2, TOptions> Make<T1, T2, TOptions>(Func<float, bool> apply, Action capture, float duration)
        {
            TweenerCore<T1, T2, TOptions> t = new TweenerCore<T1, T2, TOptions> { setter = apply, capture = capture, duration = duration };
            Add(t);
            return t;
        }

        public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            float from = 0f;
            return Make<float, float, FloatOptions>(x => { setter(from + (endValue - from) * x); return true; }, () => from = getter(), duration);
        }

        public static TweenerCore<int, int, NoOptions> To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            int from = 0;
            return Make<int, int, NoOptions>(x => { setter((int)Math.Round(from + (endValue - from) * x)); return true; }, () => from = getter(), duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            return Make<Vector3, Vector3, VectorOptions>(x => { setter(Vector3.LerpUnclamped(from, endValue, x)); return true; }, () => from = getter(), duration);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
        /// <summary>
        /// Only DORotate reads this flag; the To-based tweens ignore it and still go to the
        /// absolute end value, unlike DOTween, which adds the end value to the start value.
        /// </summary>
        public static T SetRelative<T>(this T t) where T : Tween { t.isRelative = true; return t; }
        public static T Play<T>(this T t) where T : Tween { t.playing = true; return t; }
        public static T Pause<T>(this T t) where T : Tween { t.playing = false; return t; }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            // snapping is ignored, so positions are not rounded to whole numbers as DOTween does
            // when it is true.
            return DOTween.To(() => target.localPosition, v => target.localPosition = v, endValue, duration);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.To(() => target.localPosition.x, v => target.localPosition = new Vector3(v, target.localPosition.y, target.localPosition.z), endValue, duration);
        }

        /// <summary>Turns to the angles; relative, the angles are added to those it has when it starts.</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            // Lerps the local Euler angles, so Fast does not take the shortest way (350 to 10
            // passes through 180), and it turns the local rotation where DOTween's DORotate turns
            // the world one.
            Vector3 from = Vector3.zero;
            Tweener t = null;
            t = DOTween.Make<Vector3, Vector3, VectorOptions>(x =>
            {
                Vector3 to = t.isRelative || mode == RotateMode.LocalAxisAdd ? from + endValue : endValue;
                target.localEulerAngles = Vector3.LerpUnclamped(from, to, x);
                return true;
            }, () => from = target.localEulerAngles, duration);
            return t;
        }

        /// <summary>Grows by the punch and comes back to the scale it had.</summary>
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            // vibrato and elasticity are ignored: the scale swells once along half a sine wave and
            // returns, without DOTween's oscillation.
            Vector3 from = Vector3.one;
            return DOTween.Make<Vector3, Vector3, VectorOptions>(x =>
            {
                target.localScale = from + punch * (float)System.Math.Sin(x * System.Math.PI);
                return true;
            }, () => from = target.localScale, duration);
        }

        public static Tweener DOFade(this UIWidget target, float endValue, float duration)
        {
            return DOTween.To(() => target.alpha, v => target.alpha = v, endValue, duration);
        }
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T newValue);

    public class TweenerCore<T1, T2, TPlugOptions> : Tweener { }
}

namespace DG.Tweening.Plugins.Options
{
    public struct FloatOptions { }
    public struct VectorOptions { }
    public struct NoOptions { }
}
