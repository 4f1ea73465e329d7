// Stand-in for DOTween (DG.Tweening): scale, move, text and value tweens that run over game time
// in Engine.LateUpdate, with delay, ease (Linear, OutBack), auto-kill, OnComplete and DOKill.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, OutBack }

    public enum ScrambleMode { None, Numerals }

    /// <summary>One running tween. Begin reads the start value once the delay is over; Apply sets
    /// the value for an eased fraction (0 = start, 1 = end).</summary>
    public class Tween
    {
        internal object Target;
        internal float Duration, Delay, Elapsed;
        internal Ease EaseType = Ease.Linear;
        internal bool AutoKill = true;
        internal TweenCallback Completed;
        internal Action Begin;
        internal Action<float> Apply;
        internal int CreatedFrame;
        internal bool Started, Finished, Killed;

        internal float Eased(float t)
        {
            if (EaseType == Ease.OutBack)
            {
                const float c1 = 1.70158f, c3 = c1 + 1f;
                var u = t - 1f;
                return 1f + c3 * u * u * u + c1 * u * u;
            }
            return t;
        }

        /// <summary>Moves the value to fraction t of the time; at the end calls OnComplete once.</summary>
        internal void GoTo(float t)
        {
            if (!Started)
            {
                Started = true;
                Begin();
            }
            Apply(t >= 1f ? 1f : Eased(t));
            if (t < 1f) return;
            Finished = true;
            if (AutoKill) Killed = true;
            if (Completed != null) Completed();
        }
    }

    public static class DOTween
    {
        private static readonly List<Tween> Tweens = new List<Tween>();

        static DOTween()
        {
            Engine.LateUpdate += Update;
            Engine.Resetting += Tweens.Clear;
        }

        internal static Tween Add(object target, float duration, Action begin, Action<float> apply)
        {
            var t = new Tween
            {
                Target = target, Duration = duration, Begin = begin, Apply = apply,
                CreatedFrame = Time.frameCount
            };
            Tweens.Add(t);
            return t;
        }

        private static bool TargetGone(Tween t) => t.Target is UnityEngine.Object o && o == null;

        private static void Update()
        {
            foreach (var t in Tweens.ToArray())
            {
                if (t.Killed || t.Finished || t.CreatedFrame == Time.frameCount) continue;
                if (TargetGone(t))
                {
                    t.Killed = true;
                    continue;
                }
                t.Elapsed += Time.deltaTime;
                if (t.Elapsed < t.Delay) continue;
                var run = t.Elapsed - t.Delay;
                // A small margin so that float sums of whole frames reach the end on time.
                t.GoTo(t.Duration <= 0f || run >= t.Duration - 1e-5f ? 1f : run / t.Duration);
            }
            Tweens.RemoveAll(t => t.Killed);
        }

        /// <summary>Stops the tweens of that target; with complete they jump to their end first.</summary>
        internal static int Kill(object target, bool complete)
        {
            var count = 0;
            foreach (var t in Tweens.ToArray())
            {
                if (t.Killed || !ReferenceEquals(t.Target, target)) continue;
                count++;
                var wasFinished = t.Finished;
                t.Killed = true;
                if (complete && !wasFinished) t.GoTo(1f);
            }
            Tweens.RemoveAll(t => t.Killed);
            return count;
        }

        public static Tween To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            var start = 0f;
            return Add(null, duration, () => start = getter(), f => setter(start + (endValue - start) * f));
        }

        /// <summary>Stops every tween without completing it.</summary>
        public static void Clear()
        {
            foreach (var t in Tweens) t.Killed = true;
            Tweens.Clear();
        }

        /// <summary>Drops the finished tweens kept alive by SetAutoKill(false).</summary>
        public static void ClearCachedTweens()
        {
            Tweens.RemoveAll(t => t.Finished);
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
        {
            var start = Vector3.zero;
            return DOTween.Add(target, duration, () => start = target.localScale,
                f => target.localScale = start + (endValue - start) * f);
        }

        public static Tween DOMove(this Transform target, Vector3 endValue, float duration)
        {
            var start = Vector3.zero;
            return DOTween.Add(target, duration, () => start = target.position,
                f => target.position = start + (endValue - start) * f);
        }

        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);

        public static int DOKill(this Material target, bool complete = false) => DOTween.Kill(target, complete);
    }

    public static class DOTweenModuleUI
    {
        private static System.Random _scramble = new System.Random(0);

        static DOTweenModuleUI()
        {
            Engine.Resetting += () => _scramble = new System.Random(0);
        }

        /// <summary>Types the end text over the start text, left to right; with Numerals the
        /// not yet typed places show random digits (from its own generator, so the game's
        /// seeded Random is untouched).</summary>
        public static Tween DOText(this Text target, string endValue, float duration, bool richTextEnabled = true,
            ScrambleMode scrambleMode = ScrambleMode.None)
        {
            var start = "";
            return DOTween.Add(target, duration, () => start = target.text ?? "", f =>
            {
                var n = Math.Min(endValue.Length, (int)Math.Round(f * endValue.Length));
                var rest = "";
                if (f < 1f && scrambleMode == ScrambleMode.Numerals)
                    for (var i = n; i < endValue.Length; i++) rest += (char)('0' + _scramble.Next(10));
                else if (f < 1f && start.Length > n) rest = start.Substring(n);
                target.text = endValue.Substring(0, n) + rest;
            });
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
        {
            t.AutoKill = autoKillOnCompletion;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.EaseType = ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.Delay = delay;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.Completed = action;
            return t;
        }
    }
}
