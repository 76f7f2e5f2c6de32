// Stand-in for DOTween (DG.Tweening): the shortcuts on Transform, RectTransform, Image and Text, and
// DOKill/DOComplete by target. Each tween's target is the object the shortcut was called on.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            new ValueTweener<Vector3>(target, () => target.localScale, v => target.localScale = v, endValue, duration, Vector3.LerpUnclamped);

        public static Tweener DOScaleY(this Transform target, float endValue, float duration) =>
            Float(target, () => target.localScale.y,
                y => { Vector3 s = target.localScale; target.localScale = new Vector3(s.x, y, s.z); }, endValue, duration, false);

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false) =>
            Float(target, () => target.localPosition.y,
                y => { Vector3 p = target.localPosition; target.localPosition = new Vector3(p.x, y, p.z); }, endValue, duration, snapping);

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            Rotate(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue, duration, mode);

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            Rotate(target, () => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration, mode);

        /// <summary>Shakes the local rotation about where it began, and ends there.</summary>
        public static Tweener DOShakeRotation(this Transform target, float duration, Vector3 strength, int vibrato = 10,
            float randomness = 90, bool fadeOut = true) =>
            new ShakeTweener(target, () => target.localEulerAngles, v => target.localEulerAngles = v, duration, strength, vibrato, randomness, fadeOut);

        /// <summary>Kills the top-level tweens on this target (completing them first if asked); returns how many.</summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            int count = 0;
            foreach (Tween t in DOTween.TweensOf(target))
            {
                if (!t.active) continue;
                t.DoKill(complete);
                count++;
            }
            return count;
        }

        /// <summary>Completes the top-level tweens on this target; returns how many.</summary>
        public static int DOComplete(this Component target, bool withCallbacks = false)
        {
            int count = 0;
            foreach (Tween t in DOTween.TweensOf(target))
            {
                if (!t.active || t.complete || t.loops < 0) continue;
                t.DoComplete(withCallbacks);
                count++;
            }
            return count;
        }

        internal static Tweener Float(UnityEngine.Object target, Func<float> getter, Action<float> setter, float endValue,
            float duration, bool snapping) =>
            new ValueTweener<float>(target, getter, setter, endValue, duration,
                snapping ? (a, b, p) => MathF.Round(a + (b - a) * p) : (a, b, p) => a + (b - a) * p);

        static Tweener Rotate(Transform target, Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration,
            RotateMode mode) =>
            new ValueTweener<Vector3>(target, getter, setter, endValue, duration, Vector3.LerpUnclamped,
                mode == RotateMode.Fast ? Shortest : null);

        /// <summary>RotateMode.Fast: each end angle moved to within 180 degrees of the start angle.</summary>
        static Vector3 Shortest(Vector3 start, Vector3 end) =>
            new Vector3(start.x + Wrap(end.x - start.x), start.y + Wrap(end.y - start.y), start.z + Wrap(end.z - start.z));

        static float Wrap(float angle)
        {
            angle %= 360;
            return angle > 180 ? angle - 360 : angle < -180 ? angle + 360 : angle;
        }
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false) =>
            new ValueTweener<Vector2>(target, () => target.anchoredPosition, v => target.anchoredPosition = v, endValue, duration,
                Lerp(snapping));

        /// <summary>A Vector2 tween, as the library's, that moves only x (its end value is a Vector2).</summary>
        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false) =>
            new ValueTweener<Vector2>(target, () => target.anchoredPosition,
                v => target.anchoredPosition = new Vector2(v.x, target.anchoredPosition.y), new Vector2(endValue, 0), duration, Lerp(snapping));

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false) =>
            new ValueTweener<Vector2>(target, () => target.anchoredPosition,
                v => target.anchoredPosition = new Vector2(target.anchoredPosition.x, v.y), new Vector2(0, endValue), duration, Lerp(snapping));

        static Func<Vector2, Vector2, float, Vector2> Lerp(bool snapping) =>
            snapping ? (a, b, p) => Snap(Vector2.LerpUnclamped(a, b, p)) : Vector2.LerpUnclamped;

        /// <summary>Shakes the anchored position about where it began, and ends there.</summary>
        public static Tweener DOShakeAnchorPos(this RectTransform target, float duration, Vector2 strength, int vibrato = 10,
            float randomness = 90, bool snapping = false, bool fadeOut = true) =>
            new ShakeTweener(target,
                () => new Vector3(target.anchoredPosition.x, target.anchoredPosition.y, 0),
                v => target.anchoredPosition = snapping ? Snap(new Vector2(v.x, v.y)) : new Vector2(v.x, v.y),
                duration, new Vector3(strength.x, strength.y, 0), vibrato, randomness, fadeOut);

        public static Tweener DOFade(this Image target, float endValue, float duration) => Fade(target, endValue, duration);

        public static Tweener DOFade(this Text target, float endValue, float duration) => Fade(target, endValue, duration);

        public static Tweener DOColor(this Image target, Color endValue, float duration) =>
            new ValueTweener<Color>(target, () => target.color, c => target.color = c, endValue, duration, Color.LerpUnclamped);

        /// <summary>Types the text out over the duration, replacing the old text character by character.</summary>
        public static Tweener DOText(this Text target, string endValue, float duration) =>
            new ValueTweener<string>(target, () => target.text ?? "", s => target.text = s, endValue ?? "", duration, Typed);

        static Tweener Fade(Graphic target, float endValue, float duration) =>
            ShortcutExtensions.Float(target, () => target.color.a,
                a => { Color c = target.color; target.color = new Color(c.r, c.g, c.b, a); }, endValue, duration, false);

        static string Typed(string start, string end, float p)
        {
            if (p >= 1) return end;
            int n = (int)Math.Round(end.Length * Math.Clamp(p, 0, 1));
            return end.Substring(0, n) + (start.Length > n ? start.Substring(n) : "");
        }

        static Vector2 Snap(Vector2 v) => new Vector2(MathF.Round(v.x), MathF.Round(v.y));
    }
}
