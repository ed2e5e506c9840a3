// Stand-in for DOTween's shortcut extension methods (Transform, Graphic, ScrollRect) that src calls.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>Moves the world position to endValue; with snapping every value is rounded.</summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.Add(new ValueTweener<Vector3>(() => target.position,
                v => target.position = snapping ? new Vector3(Round(v.x), Round(v.y), Round(v.z)) : v,
                (a, b, t) => a + (b - a) * t, endValue), target, duration);
        }

        /// <summary>Moves the world position's y only; x and z stay where they are.</summary>
        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.Add(new ValueTweener<float>(() => target.position.y,
                v => { Vector3 p = target.position; p.y = snapping ? Round(v) : v; target.position = p; },
                (a, b, t) => a + (b - a) * t, endValue), target, duration);
        }

        /// <summary>Scales the local scale to endValue on every axis.</summary>
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOTween.Add(new ValueTweener<Vector3>(() => target.localScale, v => target.localScale = v,
                (a, b, t) => a + (b - a) * t, new Vector3(endValue, endValue, endValue)), target, duration);
        }

        /// <summary>
        /// Shakes the local scale around its value: vibrato swings a second, each up to strength,
        /// turned by 180 degrees give or take up to randomness from the last, smaller and smaller with
        /// fadeOut; it ends at the scale it started from.
        /// </summary>
        public static Tweener DOShakeScale(this Transform target, float duration, float strength = 1f, int vibrato = 10,
            float randomness = 90f, bool fadeOut = true)
        {
            int swings = Math.Max(2, (int)(vibrato * duration));
            Vector3[] offsets = new Vector3[swings + 1];
            double angle = random.NextDouble() * 360.0;
            for (int i = 1; i < swings; i++)
            {
                float size = strength * (fadeOut ? 1f - (float)i / swings : 1f);
                angle += 180.0 + (random.NextDouble() * 2.0 - 1.0) * randomness;
                double radians = angle * Math.PI / 180.0;
                offsets[i] = new Vector3((float)Math.Cos(radians) * size, (float)Math.Sin(radians) * size, 0f);
            }
            offsets[0] = offsets[swings] = new Vector3(0f, 0f, 0f);
            Tweener tween = new ShakeTweener(() => target.localScale, v => target.localScale = v, offsets);
            return DOTween.Add(tween, target, duration).SetEase(Ease.Linear);
        }

        /// <summary>Kills every tween of this target; with complete they first jump to their end.</summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }

        /// <summary>Fades the colour's alpha (images, texts, TMP texts).</summary>
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return DOTween.Add(new ValueTweener<float>(() => target.color.a,
                v => { Color c = target.color; c.a = v; target.color = c; },
                (a, b, t) => a + (b - a) * t, endValue), target, duration);
        }

        /// <summary>Scrolls the normalized position to endValue.</summary>
        public static Tweener DONormalizedPos(this ScrollRect target, Vector2 endValue, float duration, bool snapping = false)
        {
            return DOTween.Add(new ValueTweener<Vector2>(() => target.normalizedPosition,
                v => target.normalizedPosition = snapping ? new Vector2(Round(v.x), Round(v.y)) : v,
                (a, b, t) => a + (b - a) * t, endValue), target, duration);
        }

        private static float Round(float value)
        {
            return (float)Math.Round(value);
        }
    }

    /// <summary>Tweens a value from where it is at the start to an end value.</summary>
    internal sealed class ValueTweener<T> : Tweener
    {
        private readonly Func<T> getter;
        private readonly Action<T> setter;
        private readonly Func<T, T, float, T> lerp;
        private readonly T endValue;
        private T startValue;

        public ValueTweener(Func<T> getter, Action<T> setter, Func<T, T, float, T> lerp, T endValue)
        {
            this.getter = getter;
            this.setter = setter;
            this.lerp = lerp;
            this.endValue = endValue;
        }

        protected override void Begin()
        {
            startValue = getter();
        }

        /// <summary>The ends are set exactly, the points between by lerp.</summary>
        protected override void Apply(float position)
        {
            setter(position == 0f ? startValue : position == 1f ? endValue : lerp(startValue, endValue, position));
        }
    }

    /// <summary>Moves a Vector3 through offsets from where it is at the start, straight from one to the next.</summary>
    internal sealed class ShakeTweener : Tweener
    {
        private readonly Func<Vector3> getter;
        private readonly Action<Vector3> setter;
        private readonly Vector3[] offsets;
        private Vector3 startValue;

        public ShakeTweener(Func<Vector3> getter, Action<Vector3> setter, Vector3[] offsets)
        {
            this.getter = getter;
            this.setter = setter;
            this.offsets = offsets;
        }

        protected override void Begin()
        {
            startValue = getter();
        }

        protected override void Apply(float position)
        {
            float along = Math.Min(Math.Max(position, 0f), 1f) * (offsets.Length - 1);
            int i = Math.Min((int)along, offsets.Length - 2);
            Vector3 a = offsets[i], b = offsets[i + 1];
            setter(startValue + (a + (b - a) * (along - i)));
        }
    }
}
