// Stands in for DOTween's DOTween class, Ease, TweenCallback, the tween settings and Kill (DG.Tweening).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, OutSine, InBounce }

    public static class DOTween
    {
        static readonly List<Tween> running = new List<Tween>();

        static DOTween()
        {
            Host.TweenStep += Step;
            Host.Resetting += running.Clear;
        }

        public static Sequence Sequence() => new Sequence();

        internal static void Add(Tween t) => running.Add(t);

        // Advances every free-standing tween by the frame's scaled time; tweens made by callbacks wait for the next frame.
        // A callback that throws is logged and the other tweens go on.
        static void Step(float deltaTime)
        {
            foreach (var t in running.ToArray())
            {
                try { if (t.owner == null) t.Advance(deltaTime); }
                catch (Exception e) { Debug.LogException(e); }
            }
            running.RemoveAll(t => t.owner != null || t.IsOver);
        }

        internal static float Evaluate(Ease ease, float p)
        {
            switch (ease)
            {
                case Ease.OutSine: return (float)Math.Sin(p * Math.PI / 2);
                case Ease.InBounce: return 1 - OutBounce(1 - p);
                default: return p;
            }
        }

        static float OutBounce(float p)
        {
            if (p < 1 / 2.75f) return 7.5625f * p * p;
            if (p < 2 / 2.75f) { p -= 1.5f / 2.75f; return 7.5625f * p * p + 0.75f; }
            if (p < 2.5f / 2.75f) { p -= 2.25f / 2.75f; return 7.5625f * p * p + 0.9375f; }
            p -= 2.625f / 2.75f; return 7.5625f * p * p + 0.984375f;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        /// <summary>-1 repeats forever.</summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        /// <summary>Tweens play from the frame they are made in, so this only hands the tween back.</summary>
        public static T Play<T>(this T t) where T : Tween => t;
    }

    public static class TweenExtensions
    {
        /// <summary>Stops the tween where it is; its callbacks no longer run.</summary>
        public static void Kill(this Tween t) => t.killed = true;
    }
}
