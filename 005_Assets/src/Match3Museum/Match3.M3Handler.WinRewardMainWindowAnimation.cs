/*
 * Win window animation step for the main reward. Init passes the currency type, the current amount
 * as text, the sprite and the parent-visibility flag to the window, and keeps its main reward
 * view. Play shows the reward and waits the view's step time in a coroutine, then hides the
 * reward. After that it either starts the base currency fly animation or reports completion
 * directly, depending on whether the reward has a fly animation.
 */
using System.Collections;
using Assets.External.Match3.scripts._api.Celebrations;
using Assets.scripts.Common.RestorableInteractives;
using Assets.scripts.Common.States;
using Common;
using UnityEngine;

namespace Match3Museum
{
    public class MainRewardWinWindowAnimationWithCurrencyController : WinWindowAnimationBaseWithCurrencyController
    {
       private MainRewardWinWindowAnimationView _view;

        public MainRewardWinWindowAnimationWithCurrencyController(WinWindow winWindow,
            ICoroutine coroutine,
            IAnimationMoveHolderManager animationMoveHolderManager,
            IWinWindowConfig winWindowConfig,
            CurrencyItemType currencyItemType,
            int currentAmount,
            int addedAmount,
            Sprite sprite,
            bool showMainRewardParent)
            : base(winWindow, coroutine, animationMoveHolderManager,
                winWindowConfig, currencyItemType, currentAmount, addedAmount)
        {
            Sprite = sprite;
            ShowMainRewardParent = showMainRewardParent;
        }

        public Sprite Sprite { get; private set; }
        public bool ShowMainRewardParent { get; private set; }

        public override void Init()
        {
            WinWindow
                .SetMainRewardWinWindowAnimationViewParams(CurrencyItemType,
                    CurrentAmount.ToString(), Sprite, ShowMainRewardParent);
            _view = WinWindow.MainRewardWinWindowAnimationView;
        }

        public override void Play()
        {
            // Without a current reward there is nothing to show, time or fly, so the animation ends
            // here to keep the win sequence from stalling.
            if (_view.CurrentReward != null)
            {
                _view.ShowMainReward();
                Coroutine.StartCoroutine(ShowMainReward());
            }
            else
            {
                Debug.LogError("Attention! No main reward was found for animation!");
                OnAnimationFinished();
            }
        }

        private IEnumerator ShowMainReward()
        {
            // The wait length comes from the view, so the reward stays visible for its step time
            // before anything else happens.
            yield return new WaitForSeconds(_view.MainRewardStepTime);

            // The reward is hidden in both branches; only the fly case leaves completion to the
            // base animation.
            if (_view.CurrentReward.HasFlyAnimation)
            {
                _view.HideMainReward();
                StartAnimation(CurrencyItemType);
            }
            else
            {
                _view.HideMainReward();
                OnAnimationFinished();
            }

        }

        public override void SetCurrentValue(int amount)
        {
            _view.SetTotalValue(amount.ToString());
        }

        /// <summary>
        /// This view shows only the total, so added amounts are ignored here.
        /// </summary>
        public override void SetAddedValue(int amount)
        {
           
        }
    }
}
