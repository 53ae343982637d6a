// Stand-in for DOTween's shortcut extensions (DOScale, DOMove, DOFade, DOFillAmount, DOText, DOVerticalNormalizedPos, DOKill) on the engine's objects.
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static readonly System.Random random = new System.Random();

        static float Lerp(float a, float b, float t) => a + (b - a) * t;
        static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * t;

        public static TweenerCore<Vector3> DOScale(this Transform target, Vector3 endValue, float duration)
            => DOTween.Add(() => target.localScale, x => target.localScale = x, endValue, duration, Lerp, target);

        public static TweenerCore<Vector3> DOScale(this Transform target, float endValue, float duration)
            => target.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static TweenerCore<Vector3> DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
            => DOTween.Add(() => target.position, x => target.position = snapping ? new Vector3(Mathf.Round(x.x), Mathf.Round(x.y), Mathf.Round(x.z)) : x, endValue, duration, Lerp, target);

        public static TweenerCore<float> DOFade(this CanvasGroup target, float endValue, float duration)
            => DOTween.Add(() => target.alpha, x => target.alpha = x, endValue, duration, Lerp, target);

        public static TweenerCore<float> DOFillAmount(this Image target, float endValue, float duration)
            => DOTween.Add(() => target.fillAmount, x => target.fillAmount = x, Mathf.Clamp01(endValue), duration, Lerp, target);

        public static TweenerCore<float> DOVerticalNormalizedPos(this ScrollRect target, float endValue, float duration, bool snapping = false)
            => DOTween.Add(() => target.verticalNormalizedPosition, x => target.verticalNormalizedPosition = snapping ? Mathf.Round(x) : x, endValue, duration, Lerp, target);

        /// <summary>
        /// richTextEnabled is never read here, so rich-text tags are typed out one character at a
        /// time like any other text; in DOTween it makes the tags be interpreted correctly while
        /// the text animates.
        /// </summary>
        public static TweenerCore<string> DOText(this Text target, string endValue, float duration, bool richTextEnabled = true, ScrambleMode scrambleMode = ScrambleMode.None, string scrambleChars = null)
            => DOTween.Add(() => target.text ?? "", x => target.text = x, endValue ?? "", duration, (a, b, t) => Typewriter(a, b, t, scrambleMode, scrambleChars), target);

        static string Typewriter(string start, string end, float t, ScrambleMode mode, string custom)
        {
            int shown = (int)Math.Round(end.Length * Mathf.Clamp01(t));
            var text = new StringBuilder(end.Substring(0, shown));
            if (mode != ScrambleMode.None)
            {
                string pool = mode == ScrambleMode.Numerals ? "0123456789"
                    : mode == ScrambleMode.Uppercase ? "ABCDEFGHIJKLMNOPQRSTUVWXYZ"
                    : mode == ScrambleMode.Lowercase ? "abcdefghijklmnopqrstuvwxyz"
                    : mode == ScrambleMode.Custom && !string.IsNullOrEmpty(custom) ? custom
                    : "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
                for (int i = shown; i < end.Length; i++) text.Append(pool[random.Next(pool.Length)]);
            }
            else if (start.Length > shown)
            {
                text.Append(start, shown, start.Length - shown);
            }
            return text.ToString();
        }

        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);
    }
}
