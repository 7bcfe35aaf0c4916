// Stand-in for DOTween's shortcut and settings extensions: the DO... calls the game makes on transforms and canvas groups, and OnComplete/SetEase.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
            new Tweener(target, duration, () =>
            {
                var from = target.position;
                return f => target.position = Vector3.LerpUnclamped(from, endValue, f);
            });

        /// <summary>Moves only along y; x and z stay free for anything else to change.</summary>
        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false) =>
            new Tweener(target, duration, () =>
            {
                var from = target.position.y;
                return f =>
                {
                    var position = target.position;
                    position.y = from + (endValue - from) * f;
                    target.position = position;
                };
            });

        public static Tweener DOScale(this Transform target, float endValue, float duration) =>
            new Tweener(target, duration, () =>
            {
                var from = target.localScale;
                return f => target.localScale = Vector3.LerpUnclamped(from, Vector3.one * endValue, f);
            });

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration) =>
            new Tweener(target, duration, () =>
            {
                var from = target.alpha;
                return f => target.alpha = from + (endValue - from) * f;
            });

        /// <summary>Kills the tweens on this target (completing them first if asked) and tells how many there were.</summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            var count = 0;
            foreach (var tween in DOTweenComponent.Tweens.ToArray())
            {
                if (!tween.Active || !ReferenceEquals(tween.Target, target)) continue;
                if (complete) tween.Complete();
                else tween.Kill();
                count++;
            }
            return count;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t._onComplete = action;
            return t;
        }

        public static T SetEase<T>(this T t, AnimationCurve animCurve) where T : Tween
        {
            t._easeCurve = animCurve;
            return t;
        }
    }
}
