/*
 * Shows an event's name, ribbon and image and redraws the time left every frame. Init must run
 * before the first Update, because Update calls the supplied time function every frame. The
 * animator gets an "idle" trigger once, when 12 hours or less remain, and an "exit" trigger once,
 * when the rounded time reaches zero.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Match3Museum
{
    public class EventInfoVisualComponent : MonoBehaviour
    {
        private const float TIME_TO_START_ANIMATION_IN_SECONDS = 12.0f * 60.0f * 60.0f; //12 hours
        
        [SerializeField] private Image _eventImage;
        [SerializeField] private Image _eventRibbonImage;
        [SerializeField] private LocalizationSystem.ComponentLocalizator _eventNameComponentLocalizator;
        [SerializeField] private TextMeshProUGUI _timerText;
        [SerializeField] private Animator _animator;

        private Func<float> _timeToFinishInSeconds;
        private bool _isIdleAnimationEnabled;
        private bool _isExitAnimationEnabled;

        private void OnDestroy()
        {
            _eventImage.sprite = null;
            _eventRibbonImage.sprite = null;
        }

        public void Init(string celebrationNameKey, Sprite ribbonSprite, Sprite eventSprite, Func<float> timeToFinishInSeconds)
        {
            _eventNameComponentLocalizator.SetKeyWithParams(celebrationNameKey);
            _eventRibbonImage.sprite = ribbonSprite;
            _eventImage.sprite = eventSprite;
            _eventImage.SetNativeSize();
            _timeToFinishInSeconds = timeToFinishInSeconds;
        }

        private void Update()
        {
            var fullSecondsLeft = _timeToFinishInSeconds();
            // Rounding to whole seconds means that 0.4 s left already counts as 0 and fires the
            // exit trigger.
            var secondsLeft = (int)Math.Round(fullSecondsLeft);
            
            _timerText.text = Utils.GetSpanString(TimeSpan.FromSeconds(secondsLeft));

            if (secondsLeft <= 0 && _isExitAnimationEnabled == false)
            {
                _animator.SetTrigger("exit");
                _isExitAnimationEnabled = true;
            }
            
            // The lower bound keeps idle from firing once the timer is at zero or below; each
            // trigger is latched by its flag, so it fires at most once per component.
            if (!_isIdleAnimationEnabled 
                && secondsLeft <= TIME_TO_START_ANIMATION_IN_SECONDS
                && secondsLeft > 0)
            {
                _isIdleAnimationEnabled = true;
                _animator.SetTrigger("idle");
            }
        }
    }
}
