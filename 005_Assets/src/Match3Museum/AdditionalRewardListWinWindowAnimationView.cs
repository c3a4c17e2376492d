/*
 * Drives the win-window panel for an additional reward, passing currency types and amounts to two
 * child reward views: one shows the added value and the other the total. Play subscribes to a
 * finish callback and then enables the Animator. The handler removes itself before raising
 * AnimationFinished, so each Play leads to a single notification. HideAdBlock stops the Animator
 * and hides the double-reward block.
 */
using System;
using UnityEngine;

namespace Match3Museum
{
    public class AdditionalRewardListWinWindowAnimationView : MonoBehaviour
    {
        [SerializeField] private AdditionalRewardWinWindowAnimationView _additionalRewardComponent;
        [SerializeField] private Animator _animator;
        [SerializeField] private AnimationFinishedCallbackComponent _animationFinishedCallbackComponent;
        [SerializeField] private Transform _rewardsParent;
        [SerializeField] private float _doublingTime = 1f;
        [SerializeField] private AdditionalRewardWinWindowAnimationView _additionalRewardInfoParentComponent;
        [SerializeField] private GameObject _doubleRewardParent;
        
        public event EventHandler AnimationFinished;

        public float DoublingTime => _doublingTime;
        
        /// <summary>
        /// Both child views get the same currency type: the added-value view and the total-value
        /// view.
        /// </summary>
        public void AddMode(Common.CurrencyItemType currencyItemType)
        {
           _additionalRewardComponent.AddMode(currencyItemType);
           _additionalRewardInfoParentComponent.AddMode(currencyItemType);
        }
        
        public void Init()
        {
            _rewardsParent.gameObject.SetActive(true);
        }
        
        public void Play()
        {
            // The subscription is made before the Animator is enabled, so the finish callback from
            // that animation run is caught.
            _animationFinishedCallbackComponent.AnimationFinished += AnimationFinishedCallbackComponentOnAnimationFinished;
            _animator.enabled = true;
        }
        
        private void AnimationFinishedCallbackComponentOnAnimationFinished(object sender, EventArgs eventArgs)
        {
            // The handler unsubscribes itself first, so it fires once per Play and a later Play
            // has to subscribe again.
            _animationFinishedCallbackComponent.AnimationFinished -= AnimationFinishedCallbackComponentOnAnimationFinished;
            AnimationFinished?.Invoke(this, EventArgs.Empty);
        }
        
        public void SetTotalValue(Common.CurrencyItemType currencyItemType, int amount)
        {
            // The total is always shown with multiplier 1 and the last flag false, while
            // SetAddedValue passes the caller's multiplier and true.
            _additionalRewardInfoParentComponent.SetValue(currencyItemType, amount, 1, false);
        }
        
        public void SetAddedValue(Common.CurrencyItemType currencyItemType, int amount, int multiplier = 1)
        {
            _additionalRewardComponent.SetValue(currencyItemType, amount, multiplier, true);
        }

        public void SetDoubleRewardAvailability(bool isAvailable)
        {
            _doubleRewardParent.gameObject.SetActive(isAvailable);
        }

        /// <summary>
        /// This stops the Animator as well as hiding the double-reward block.
        /// </summary>
        public void HideAdBlock()
        {
            _animator.enabled = false;
            _doubleRewardParent.SetActive(false);
        }
    }
}
