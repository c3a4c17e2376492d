/*
 * Fades an arrow's CanvasGroup in or out whenever its boolean Status changes, using a DOTween
 * alpha tween. Only one tween runs at a time: each fade kills the previous one first, so quick
 * toggles restart from the current alpha instead of stacking.
 */
using DG.Tweening;
using UnityEngine;

namespace Assets.scripts._ipml.UI.Gallery
{
    public class FloorScrollArrow
    {
        private readonly CanvasGroup _canvasGroup;

        private Tweener _currentAnimationTweener;

        private bool _status;

        /// <summary>
        /// Alpha is not touched here, so status is taken as the arrow's present visibility; setting
        /// Status to that same value later starts no fade.
        /// </summary>
        public FloorScrollArrow(CanvasGroup canvasGroup, bool status)
        {
            _canvasGroup = canvasGroup;

            _status = status;
        }

        public bool Status
        {
            get { return _status; }
            // Assigning the current value does nothing; only a real change starts Show or Hide.
            set
            {
                if (_status != value)
                {
                    _status = value;

                    if (_status)
                    {
                        Show();
                    }
                    else
                    {
                        Hide();
                    }
                }
            }
        }

        private void Show()
        {
            if (_currentAnimationTweener != null)
            {
                _currentAnimationTweener.Kill();
                _currentAnimationTweener = null;
            }

            _currentAnimationTweener = DOTween.To(() => _canvasGroup.alpha, value => _canvasGroup.alpha = value, 1, .2f)
                .OnComplete(() =>
                {
                    _currentAnimationTweener = null;
                });
        }

        private void Hide()
        {
            if (_currentAnimationTweener != null)
            {
                _currentAnimationTweener.Kill();
                _currentAnimationTweener = null;
            }

            _currentAnimationTweener = DOTween.To(() => _canvasGroup.alpha, value => _canvasGroup.alpha = value, 0, .3f)
                .OnComplete(() =>
                {
                    _currentAnimationTweener = null;
                });
        }
    }
}
