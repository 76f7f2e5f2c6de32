// Stand-in for DOTween (DG.Tweening): Tween (the shared state and what the control calls do) and Tweener
// (a value moved from a start to an end), with its two kinds: plain values and shakes.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal bool active = true;          // false once killed
        internal bool playing = true;         // a new tween plays from the next update unless paused
        internal bool complete;               // reached the end of its last loop
        internal bool started;                // start values read
        internal bool onPlayPending = true;   // OnPlay fires at the next update that moves it
        internal bool autoKill = true;
        internal bool unscaled;               // SetUpdate(true): driven by unscaled time
        internal float duration;              // one loop
        internal float elapsed;               // time played, loops included
        internal int loops = 1;               // -1: endless
        internal LoopType loopType;
        internal Ease ease;
        internal TweenCallback onComplete, onPlay;
        internal Sequence parent;             // set once added to a sequence: then only it drives this tween
        internal UnityEngine.Object target;   // the object a shortcut was called on (null for sequences)

        internal Tween(Ease defaultEase)
        {
            ease = defaultEase;
            DOTween.Add(this);
        }

        /// <summary>All loops; endless only at the top level (inside a sequence an endless tween plays once).</summary>
        internal float FullDuration => loops >= 0 ? duration * loops : parent == null ? float.PositiveInfinity : duration;

        internal bool TargetDestroyed => !ReferenceEquals(target, null) && target == null;

        /// <summary>Moves to a time (loops included), firing what is passed if callbacks is true.</summary>
        internal abstract void Goto(float time, bool callbacks);

        /// <summary>Back to the start values (if ever read), time zero, not complete; fires nothing.</summary>
        internal abstract void ResetToStart();

        internal virtual void MarkKilled()
        {
            active = false;
            playing = false;
        }

        /// <summary>After a top-level move: a complete tween stops, and goes if auto-killed.</summary>
        internal void AfterMove()
        {
            if (!active || !complete) return;
            playing = false;
            if (autoKill) DoKill(false);
        }

        bool Controllable => active && parent == null;

        internal void DoPlay()
        {
            if (!Controllable || playing || complete) return;
            playing = true;
            onPlayPending = true;
        }

        internal void DoPause()
        {
            if (Controllable) playing = false;
        }

        /// <summary>Back to the start, paused.</summary>
        internal void DoRewind()
        {
            if (!Controllable) return;
            ResetToStart();
            playing = false;
        }

        internal void DoRestart()
        {
            if (!Controllable) return;
            DoRewind();
            DoPlay();
        }

        /// <summary>Jumps to the end and fires OnComplete (killed if auto-kill); no effect on endless loops.
        /// withCallbacks: also fire what lies inside (a sequence's callbacks, nested OnCompletes).</summary>
        internal void DoComplete(bool withCallbacks)
        {
            if (!Controllable || loops < 0) return;
            bool wasComplete = complete;
            Goto(FullDuration, withCallbacks);
            if (!wasComplete && !withCallbacks && active) DOTween.Fire(onComplete);
            AfterMove();
        }

        internal void DoKill(bool complete)
        {
            if (!Controllable) return;
            if (complete) DoComplete(false);
            if (!active) return;
            MarkKilled();
            DOTween.Remove(this);
        }
    }

    public abstract class Tweener : Tween
    {
        internal Tweener(UnityEngine.Object target, float duration) : base(Ease.OutQuad)
        {
            this.target = target;
            this.duration = duration;
        }

        /// <summary>Sets a new end value (and duration if given) and rewinds without pausing.</summary>
        public abstract Tweener ChangeEndValue(object newEndValue, float newDuration = -1, bool snapStartValue = false);

        /// <summary>Reads the start values (when the tween first starts).</summary>
        internal abstract void Startup();

        /// <summary>Sets the target at eased progress p (0 = start, 1 = end).</summary>
        internal abstract void Apply(float p);

        /// <summary>From(): the given end becomes the start, set at once; the current value becomes the end.</summary>
        internal virtual void SetFrom() { }

        internal override void Goto(float time, bool callbacks)
        {
            if (!started)
            {
                started = true;
                Startup();
            }
            bool wasComplete = complete;
            float full = FullDuration;
            elapsed = Math.Clamp(time, 0, full);
            complete = elapsed >= full;
            float p;
            if (duration <= 0 || complete)
            {
                int passes = loops < 0 ? 1 : loops;
                p = loopType == LoopType.Yoyo && passes % 2 == 0 ? 0 : 1;
            }
            else
            {
                int loop = (int)(elapsed / duration);
                p = (elapsed - loop * duration) / duration;
                if (loopType == LoopType.Yoyo && loop % 2 == 1) p = 1 - p;
            }
            if (!TargetDestroyed) Apply(EaseCurve.Evaluate(ease, p));
            if (complete && !wasComplete && callbacks) DOTween.Fire(onComplete);
        }

        internal override void ResetToStart()
        {
            elapsed = 0;
            complete = false;
            if (started && !TargetDestroyed) Apply(0);
        }
    }

    /// <summary>A value read by a getter and moved by a setter from its start to an end.</summary>
    internal sealed class ValueTweener<T> : Tweener
    {
        readonly Func<T> getter;
        readonly Action<T> setter;
        readonly Func<T, T, float, T> lerp;
        readonly Func<T, T, T> endFromStart; // optional: the end adjusted to the start (shortest rotation)
        T start, end;

        internal ValueTweener(UnityEngine.Object target, Func<T> getter, Action<T> setter, T end, float duration,
            Func<T, T, float, T> lerp, Func<T, T, T> endFromStart = null) : base(target, duration)
        {
            this.getter = getter;
            this.setter = setter;
            this.end = end;
            this.lerp = lerp;
            this.endFromStart = endFromStart;
        }

        internal override void Startup()
        {
            start = getter();
            if (endFromStart != null) end = endFromStart(start, end);
        }

        internal override void Apply(float p) => setter(lerp(start, end, p));

        internal override void SetFrom()
        {
            T current = getter();
            start = end;
            end = endFromStart != null ? endFromStart(start, current) : current;
            started = true;
            Apply(0);
        }

        public override Tweener ChangeEndValue(object newEndValue, float newDuration = -1, bool snapStartValue = false)
        {
            if (!active || parent != null) return this;
            if (newEndValue is not T value)
            {
                UnityEngine.Debug.LogWarning("ChangeEndValue: the new end value is a " + newEndValue?.GetType().Name + ", not a " + typeof(T).Name);
                return this;
            }
            end = value;
            if (newDuration > 0) duration = newDuration;
            if (started)
            {
                if (snapStartValue) start = getter();
                elapsed = 0;
                complete = false;
                if (!TargetDestroyed) Apply(0);
            }
            return this;
        }
    }

    /// <summary>A shake: from where it began through points of decreasing strength and back to it.</summary>
    internal sealed class ShakeTweener : Tweener
    {
        readonly Func<Vector3> getter;
        readonly Action<Vector3> setter;
        readonly Vector3 strength;
        readonly int vibrato;
        readonly float randomness;
        readonly bool fadeOut;
        Vector3 origin;
        Vector3[] points; // offsets from the origin; the last is zero

        internal ShakeTweener(UnityEngine.Object target, Func<Vector3> getter, Action<Vector3> setter, float duration,
            Vector3 strength, int vibrato, float randomness, bool fadeOut) : base(target, duration)
        {
            this.getter = getter;
            this.setter = setter;
            this.strength = strength;
            this.vibrato = vibrato;
            this.randomness = randomness;
            this.fadeOut = fadeOut;
            ease = Ease.Linear;
        }

        internal override void Startup()
        {
            origin = getter();
            int n = Math.Max(2, (int)Math.Round(vibrato * duration));
            points = new Vector3[n];
            points[n - 1] = new Vector3(0, 0, 0);
            float sign = DOTween.Rng.Next(2) == 0 ? 1 : -1;
            for (int i = 0; i < n - 1; i++)
            {
                float fade = fadeOut ? 1f - (float)i / (n - 1) : 1f;
                points[i] = new Vector3(Jitter(strength.x), Jitter(strength.y), Jitter(strength.z)) * (sign * fade);
                sign = -sign;
            }
        }

        /// <summary>The randomness (0..180) takes up to that share of 180 off each swing.</summary>
        float Jitter(float s) => s * (1f - (float)DOTween.Rng.NextDouble() * Math.Clamp(randomness, 0, 180) / 180f);

        internal override void Apply(float p)
        {
            float x = Math.Clamp(p, 0, 1) * points.Length;
            int i = Math.Min((int)x, points.Length - 1);
            Vector3 from = i == 0 ? new Vector3(0, 0, 0) : points[i - 1];
            setter(origin + Vector3.LerpUnclamped(from, points[i], x - i));
        }

        public override Tweener ChangeEndValue(object newEndValue, float newDuration = -1, bool snapStartValue = false) => this;
    }
}
