// Stand-in for DOTween's DOTween class: keeps the live tweens and advances them once a frame on
// UnityEngine.StandIn.Player.FrameUpdate by Time.deltaTime.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();

        static DOTween()
        {
            UnityEngine.StandIn.Player.FrameUpdate += Update;
        }

        /// <summary>Kills every tween of the target; with complete they first jump to their end. Returns how many.</summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            int count = 0;
            foreach (Tween tween in tweens.ToArray())
            {
                if (tween.active && ReferenceEquals(tween.target, targetOrId))
                {
                    tween.Kill(complete);
                    count++;
                }
            }
            tweens.RemoveAll(t => !t.active);
            return count;
        }

        /// <summary>Starts a new tween of target; it plays from the next frame update.</summary>
        internal static T Add<T>(T tween, object target, float duration) where T : Tween
        {
            tween.target = target;
            tween.duration = duration;
            tweens.Add(tween);
            return tween;
        }

        /// <summary>
        /// Advances each tween. A tween whose step throws is logged and killed, so the others go on.
        /// </summary>
        private static void Update()
        {
            float deltaTime = Time.deltaTime;
            foreach (Tween tween in tweens.ToArray())
            {
                try
                {
                    tween.Advance(deltaTime);
                }
                catch (Exception e)
                {
                    tween.active = false;
                    Debug.LogException(e);
                }
            }
            tweens.RemoveAll(t => !t.active);
        }
    }
}
