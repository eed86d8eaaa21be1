// Stands in for DOTween's shortcut extensions (DG.Tweening): the DO... methods on Unity components.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static float Lerp(float a, float b, float p) => a + (b - a) * p;
        static Vector3 Lerp(Vector3 a, Vector3 b, float p) => a + (b - a) * p;

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration) =>
            Tweener.To(target, () => target.alpha, v => target.alpha = v, endValue, duration, Lerp);

        public static Tweener DOScale(this Transform target, float endValue, float duration) =>
            target.DOScale(Vector3.one * endValue, duration);

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            Tweener.To(target, () => target.localScale, v => target.localScale = v, endValue, duration, Lerp);

        public static Tweener DOScaleX(this Transform target, float endValue, float duration) =>
            Tweener.To(target, () => target.localScale.x, v => { var s = target.localScale; s.x = v; target.localScale = s; }, endValue, duration, Lerp);

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) =>
            Tweener.To(target, () => target.position, v => target.position = v, endValue, duration, Lerp);

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false) =>
            Tweener.To(target, () => target.position.x, v => { var p = target.position; p.x = snapping ? (float)Math.Round(v) : v; target.position = p; }, endValue, duration, Lerp);

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration) =>
            Tweener.To(target, () => target.localPosition.y, v => { var p = target.localPosition; p.y = v; target.localPosition = p; }, endValue, duration, Lerp);

        /// <summary>Moves to endValue along numJumps arcs that rise jumpPower above the straight path.</summary>
        public static Tweener DOLocalJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration) =>
            Tweener.To(target, () => target.localPosition, v => target.localPosition = v, endValue, duration,
                (a, b, p) => Lerp(a, b, p) + Vector3.up * (jumpPower * Math.Abs((float)Math.Sin(Math.PI * numJumps * p))));

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration) =>
            Tweener.To(target, () => target.anchoredPosition.x, v => { var p = target.anchoredPosition; p.x = v; target.anchoredPosition = p; }, endValue, duration, Lerp);

        /// <summary>Writes endValue over the old text from the left, a share of its characters at a time.</summary>
        public static Tweener DOText(this Text target, string endValue, float duration) =>
            Tweener.To(target, () => target.text ?? "", v => target.text = v, endValue, duration, (a, b, p) =>
            {
                // Rich-text tags count as plain characters in this stub, so a tag can show half
                // written partway through, unlike DOTween's DOText, whose rich-text option is on
                // by default and writes each tag whole.
                int n = (int)Math.Round(b.Length * p);
                return b.Substring(0, n) + (a.Length > n ? a.Substring(n) : "");
            });
    }
}
