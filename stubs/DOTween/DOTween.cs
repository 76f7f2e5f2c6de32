// Stand-in for DOTween (DG.Tweening): the static entry and the tween manager, driven by the
// engine stand-in's player loop (UnityEngine.PlayerLoop.TweenUpdate / TweenReset).
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public static class DOTween
    {
        /// <summary>Top-level tweens alive (not killed), in creation order. Nested tweens leave it.</summary>
        static readonly List<Tween> s_Tweens = new List<Tween>();

        /// <summary>Random numbers for shakes; fixed seed, reset with the tweens, so runs repeat.</summary>
        internal static Random Rng = new Random(1);

        static DOTween()
        {
            UnityEngine.PlayerLoop.TweenUpdate = Update;
            UnityEngine.PlayerLoop.TweenReset = Reset;
        }

        public static Sequence Sequence() => new Sequence();

        /// <summary>The top-level tweens now playing (not paused, killed or complete), in creation order; null when none is.</summary>
        public static List<Tween> PlayingTweens()
        {
            var list = new List<Tween>();
            foreach (Tween t in s_Tweens)
                if (t.IsPlaying()) list.Add(t);
            return list.Count > 0 ? list : null;
        }

        internal static void Add(Tween t) => s_Tweens.Add(t);
        internal static void Remove(Tween t) => s_Tweens.Remove(t);

        /// <summary>The top-level live tweens on a target (the object the shortcut was called on).</summary>
        internal static List<Tween> TweensOf(object target) => s_Tweens.FindAll(t => ReferenceEquals(t.target, target));

        /// <summary>One frame: every playing tween that existed before this update moves on.</summary>
        static void Update(float deltaTime, float unscaledDeltaTime)
        {
            foreach (Tween t in s_Tweens.ToArray())
            {
                if (!t.active || !t.playing) continue;
                if (t.TargetDestroyed)
                {
                    t.DoKill(false); // safe mode: a destroyed target ends its tween silently
                    continue;
                }
                if (t.onPlayPending)
                {
                    t.onPlayPending = false;
                    Fire(t.onPlay);
                    if (!t.active || !t.playing) continue;
                }
                t.Goto(t.elapsed + (t.unscaled ? unscaledDeltaTime : deltaTime), true);
                t.AfterMove();
            }
        }

        /// <summary>The test reset: every tween is killed without firing anything.</summary>
        static void Reset()
        {
            foreach (Tween t in s_Tweens.ToArray()) t.MarkKilled();
            s_Tweens.Clear();
            Rng = new Random(1);
        }

        /// <summary>Calls a callback; an exception is logged and the tweens go on.</summary>
        internal static void Fire(TweenCallback callback)
        {
            if (callback == null) return;
            try { callback(); }
            catch (Exception e) { UnityEngine.Debug.LogException(e); }
        }
    }
}
