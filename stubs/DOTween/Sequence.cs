// Stand-in for DOTween (DG.Tweening): Sequence, tweens and callbacks on one timeline.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        struct Item
        {
            public float time;
            public Tween tween;            // or
            public TweenCallback callback;
        }

        readonly List<Item> items = new List<Item>(); // in the order added
        float position;    // where the timeline of the current pass stands (eased), 0..duration
        int loop;          // the pass now playing
        bool fresh = true; // at the start of a pass: callbacks at the start position still to fire
        int resets;        // counts rewinds, so a move stops if a callback rewound this sequence

        internal Sequence() : base(Ease.Linear) { }

        /// <summary>Takes a tween out of the playing list: from now on this timeline drives it.</summary>
        internal Sequence AddTween(float time, Tween t)
        {
            if (t == null || !t.active || t.parent != null || t == this) return this;
            DOTween.Remove(t);
            t.parent = this;
            items.Add(new Item { time = time, tween = t });
            duration = Math.Max(duration, time + t.FullDuration);
            return this;
        }

        internal Sequence AddCallback(float time, TweenCallback callback)
        {
            items.Add(new Item { time = time, callback = callback });
            duration = Math.Max(duration, time);
            return this;
        }

        internal Sequence AddInterval(float interval)
        {
            duration += interval;
            return this;
        }

        internal override void Goto(float time, bool callbacks)
        {
            bool wasComplete = complete;
            float full = FullDuration;
            time = Math.Clamp(time, 0, full);
            if (time < elapsed) ResetToStart();
            int resetsBefore = resets;
            if (duration <= 0)
                Move(0, callbacks);
            else
            {
                // Pass by pass: finish each loop, then restart the timeline or turn it back (yoyo).
                while (time > (loop + 1) * duration && (loops < 0 || loop + 1 < loops))
                {
                    MoveInLoop(duration, callbacks);
                    if (!active || resets != resetsBefore) return;
                    loop++;
                    if (loopType == LoopType.Restart)
                    {
                        RewindItems();
                        position = 0;
                        fresh = true;
                    }
                }
                MoveInLoop(time - loop * duration, callbacks);
            }
            if (!active || resets != resetsBefore) return;
            elapsed = time;
            complete = elapsed >= full;
            if (complete && !wasComplete && callbacks) DOTween.Fire(onComplete);
        }

        void MoveInLoop(float local, bool callbacks)
        {
            local = Math.Clamp(local, 0, duration);
            if (loopType == LoopType.Yoyo && loop % 2 == 1) local = duration - local;
            Move(EaseCurve.Evaluate(ease, local / duration) * duration, callbacks);
        }

        /// <summary>
        /// Moves the timeline from where it stands to b: the tweens whose span is crossed go to their
        /// own time (starting up when first reached) in the order of the move, and the callbacks
        /// passed fire.
        /// </summary>
        void Move(float b, bool callbacks)
        {
            float a = position;
            bool inclusive = fresh;
            fresh = false;
            position = b;
            int resetsBefore = resets;
            bool forward = b >= a;
            for (int n = 0; n < items.Count; n++)
            {
                Item item = items[forward ? n : items.Count - 1 - n];
                float s = item.time;
                if (item.tween != null)
                {
                    Tween t = item.tween;
                    float e = s + t.FullDuration;
                    bool crossed = forward ? s <= b && (e > a || (e == a && !t.complete)) : s < a && e >= b;
                    if (crossed) t.Goto(b - s, callbacks);
                }
                else if (callbacks)
                {
                    bool passed = forward ? (s > a || (inclusive && s == a)) && s <= b : s >= b && s < a;
                    if (passed) DOTween.Fire(item.callback);
                }
                if (!active || resets != resetsBefore) return;
            }
        }

        /// <summary>The started tweens back to their start, last first, so the earliest start value wins.</summary>
        void RewindItems()
        {
            for (int i = items.Count - 1; i >= 0; i--)
                items[i].tween?.ResetToStart();
        }

        internal override void ResetToStart()
        {
            RewindItems();
            elapsed = 0;
            position = 0;
            loop = 0;
            fresh = true;
            complete = false;
            resets++;
        }

        internal override void MarkKilled()
        {
            base.MarkKilled();
            foreach (Item item in items) item.tween?.MarkKilled();
        }
    }
}
