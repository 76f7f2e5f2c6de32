// Stand-in for DOTween (DG.Tweening): settings chained on tweens, sequence building, control calls.
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        /// <summary>Loops: a count, or -1 for endless.</summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween => t.SetLoops(loops, t.loopType);

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops < 0 ? -1 : loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween
        {
            t.autoKill = autoKillOnCompletion;
            return t;
        }

        /// <summary>true: the tween runs on unscaled time (it plays on while Time.timeScale is 0).</summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.unscaled = isIndependentUpdate;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        /// <summary>Fires at the first update after the tween is set playing (at creation, Play, Restart).</summary>
        public static T OnPlay<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onPlay = action;
            return t;
        }

        /// <summary>Jumps the target to the given value at once and tweens back to where it was.</summary>
        public static Tweener From(this Tweener t)
        {
            if (t.active) t.SetFrom();
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t) => s.AddTween(s.duration, t);
        public static Sequence Insert(this Sequence s, float atPosition, Tween t) => s.AddTween(atPosition, t);
        public static Sequence AppendInterval(this Sequence s, float interval) => s.AddInterval(interval);
        public static Sequence AppendCallback(this Sequence s, TweenCallback callback) => s.AddCallback(s.duration, callback);
        public static Sequence InsertCallback(this Sequence s, float atPosition, TweenCallback callback) => s.AddCallback(atPosition, callback);
    }

    /// <summary>The control calls. As the library's, each does nothing on a null tween.</summary>
    public static class TweenExtensions
    {
        public static T Pause<T>(this T t) where T : Tween
        {
            if (t != null) t.DoPause();
            return t;
        }

        /// <summary>Plays or resumes (no effect on a complete tween: Restart it).</summary>
        public static T Play<T>(this T t) where T : Tween
        {
            if (t != null) t.DoPlay();
            return t;
        }

        public static bool IsPlaying(this Tween t) => t != null && t.active && t.playing;

        public static void PlayForward(this Tween t) => t?.DoPlay();

        public static void Rewind(this Tween t, bool includeDelay = true) => t?.DoRewind();

        public static void Restart(this Tween t, bool includeDelay = true, float changeDelayTo = -1) => t?.DoRestart();

        public static void Complete(this Tween t) => t?.DoComplete(false);

        public static void Complete(this Tween t, bool withCallbacks) => t?.DoComplete(withCallbacks);

        public static void Kill(this Tween t, bool complete = false) => t?.DoKill(complete);
    }
}
