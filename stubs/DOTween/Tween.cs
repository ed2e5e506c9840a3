// Stand-in for DOTween (DG.Tweening): tweens, their settings and ease curves. The tweens do the real
// work: DOTween advances every live tween by Time.deltaTime once a frame.
using System;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum LoopType { Restart, Yoyo }

    public enum Ease
    {
        Linear, OutSine, OutQuad, InOutQuad, InBack, OutBack
    }

    /// <summary>
    /// A tween: after its delay it calls OnStart, then plays its loops (-1 is endless), then calls
    /// OnComplete and is killed. Killing it stops it where it is, or first jumps to the end when asked.
    /// </summary>
    public abstract class Tween
    {
        internal object target;
        internal float duration;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onStart;
        internal TweenCallback onComplete;

        internal bool active = true;
        private bool playing = true;
        private bool started;
        private float elapsed;

        /// <summary>Reads the start value; called when the tween starts, after its delay.</summary>
        protected abstract void Begin();

        /// <summary>Sets the target's value at the given eased position: 0 is the start, 1 the end,
        /// 1 and more the later loops of an incremental tween.</summary>
        protected abstract void Apply(float position);

        public void Pause()
        {
            playing = false;
        }

        public void Kill(bool complete = false)
        {
            if (!active)
                return;
            if (complete && loops >= 0)
                Finish();
            active = false;
        }

        internal void Advance(float deltaTime)
        {
            if (!active || !playing)
                return;
            if (target is UnityEngine.Object unityObject && unityObject == null)
            {
                active = false;
                return;
            }
            elapsed += deltaTime;
            if (elapsed < delay)
                return;
            if (!started)
            {
                started = true;
                Begin();
                if (onStart != null)
                    onStart();
                if (!active)
                    return;
            }
            float time = elapsed - delay;
            if (duration <= 0f || (loops >= 0 && time >= duration * Math.Max(loops, 1)))
            {
                Finish();
                active = false;
                return;
            }
            int loop = (int)(time / duration);
            Apply(Position(loop, (time - loop * duration) / duration));
        }

        /// <summary>Puts the target at its final value and calls OnComplete.</summary>
        private void Finish()
        {
            if (!started)
            {
                started = true;
                Begin();
            }
            playing = false;
            Apply(Position(Math.Max(loops, 1) - 1, 1f));
            if (onComplete != null)
                onComplete();
        }

        private float Position(int loop, float fraction)
        {
            switch (loopType)
            {
                case LoopType.Yoyo:
                    return loop % 2 == 0 ? Evaluate(ease, fraction) : Evaluate(ease, 1f - fraction);
                default:
                    return Evaluate(ease, fraction);
            }
        }

        /// <summary>The ease curve at t in 0..1 (0 gives 0, 1 gives 1).</summary>
        internal static float Evaluate(Ease ease, float t)
        {
            const float back = 1.70158f;
            if (t <= 0f || t >= 1f)
                return t <= 0f ? 0f : 1f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : 1f - (-2f * t + 2f) * (-2f * t + 2f) / 2f;
                case Ease.InBack: return (back + 1f) * t * t * t - back * t * t;
                case Ease.OutBack: return 1f + (back + 1f) * (t - 1f) * (t - 1f) * (t - 1f) + back * (t - 1f) * (t - 1f);
                default: return 1f - (1f - t) * (1f - t);
            }
        }
    }

    /// <summary>A tween of one value of one target.</summary>
    public abstract class Tweener : Tween
    {
    }

    /// <summary>The chained settings: each returns the tween it was called on.</summary>
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        /// <summary>Loops -1 is endless.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops < 0 ? -1 : loops;
            t.loopType = loopType;
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onStart = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }
}
