// Stand-in for DOTween's settings, control and shortcut extensions (Demigiant DOTween, not rebuilt): each shortcut is DOTween's one tween engine on a value of its target.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.m_Ease = ease;
            return t;
        }

        // No effect once the tween has started.
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (!t.m_Started)
            {
                t.m_Delay = delay;
            }
            return t;
        }
    }

    public static class TweenExtensions
    {
        /// <summary>
        /// This only flags the tween, which the next step drops; unlike DOTween's Kill, it has no
        /// complete argument to jump to the end first.
        /// </summary>
        public static void Kill(this Tween t) => t.m_Killed = true;
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration) => DOTween.To(() => target.localPosition, v => target.localPosition = v, endValue, duration, Vector3.LerpUnclamped, target);
        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration) => DOTween.To(() => target.sizeDelta, v => target.sizeDelta = v, endValue, duration, Vector2.LerpUnclamped, target);
        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration) => DOTween.To(() => target.alpha, a => target.alpha = a, endValue, duration, Mathf.LerpUnclamped, target);

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return DOTween.To(() => target.color.a, a => target.color = new Color(target.color.r, target.color.g, target.color.b, a), endValue, duration, Mathf.LerpUnclamped, target);
        }
    }
}
