/*
 * Win window animation step for an additional currency reward that is shown with a multiplier.
 * Init sets up the window's additional reward view for the currency type, keeps a reference to it,
 * and writes the starting total and the added amount. Play starts the base class's currency
 * animation. The multiplier goes only to the added-value display and defaults to 1.
 */
using Assets.scripts.Common.Rewards;
using Common;
using UnityEngine;

namespace Match3Museum
{
    public class AdditionalRewardWinWindowAnimationWithCurrencyController : WinWindowAnimationBaseWithCurrencyController
    {
        private readonly int _multiplier;
        private AdditionalRewardListWinWindowAnimationView _view;

        public AdditionalRewardWinWindowAnimationWithCurrencyController(WinWindow winWindow,
            ICoroutine coroutine,
            IAnimationMoveHolderManager animationMoveHolderManager,
            IWinWindowConfig winWindowConfig,
            CurrencyItemType currencyItemType,
            int currentAmount,
            int addedAmount,
            int multiplier = 1)
            : base(winWindow, coroutine, animationMoveHolderManager,
                winWindowConfig, currencyItemType, currentAmount, addedAmount)
        {
            _multiplier = multiplier;
        }


        public override void Init()
        {
            WinWindow
                .SetAdditionalRewardWinWindowAnimationViewParams(CurrencyItemType);
            // Init must run before Play or either value setter, because they all use this
            // reference.
            _view = WinWindow.AdditionalRewardListWinWindowAnimationView;

            SetCurrentValue(CurrentAmount);
            SetAddedValue(AddedAmount);
        }

        public override void Play()
        {
            StartAnimation(CurrencyItemType);
        }

        public override void SetCurrentValue(int amount)
        {
            _view.SetTotalValue(CurrencyItemType, amount);
        }

        public override void SetAddedValue(int amount)
        {
            _view.SetAddedValue(CurrencyItemType, amount, _multiplier);
        }
    }
}
