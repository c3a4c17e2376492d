/*
 * Plays the piggy bank part of the win window. Init takes the piggy view from the win window, so
 * it must run before Play. Play either reports completion at once or subscribes to two view events
 * and starts the view's animation. The ready event may start the base coin animation, whose end
 * triggers the view's finish animation. The part-finished event hides the fake and reports
 * completion.
 */
using System;
using Common;
using Assets.External.Match3.scripts._api.Celebrations;
using Assets.External.Match3.scripts._impl.CelebrationsManager;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Match3Museum
{
    public class PiggyBankRewardWinWindowAnimationWithCurrencyController : WinWindowAnimationBaseWithCurrencyController
    {
        private PiggyRewardWinWindowAnimationView _view;
        public IPiggyBank PiggyBank { get; private set; }
        public IPiggyBankCelebration PiggyBankCelebration { get; private set; }
        public GameObject PiggyBox { get; private set; }
        public string LocalizedText { get; private set; }

        public PiggyBankRewardWinWindowAnimationWithCurrencyController(WinWindow winWindow, ICoroutine coroutine,
            IAnimationMoveHolderManager animationMoveHolderManager, IWinWindowConfig winWindowConfig,
            CurrencyItemType currencyItemType,
            int currentAmount, int addedAmount, IPiggyBank piggyBank, IPiggyBankCelebration piggyBankCelebration, GameObject piggyBox,
             string localizedText) 
            : base(winWindow, coroutine, animationMoveHolderManager, winWindowConfig, currencyItemType, currentAmount, addedAmount)
        {
            PiggyBank = piggyBank;
            PiggyBankCelebration = piggyBankCelebration;
            PiggyBox = piggyBox;
            LocalizedText = localizedText;
        }

        public override void Init()
        {
            _view = WinWindow.PiggyRewardWinWindowAnimationView;
            SetCurrentValue(CurrentAmount);
            SetAddedValue(AddedAmount);
        }

        public override void Play()
        {
            // If no reward was received, the piggy animation is skipped entirely and completion is
            // reported immediately.
            if (PiggyBankCelebration.WasRewardReceived)
            {
                // This is true only when the bank is full now and was already at MaxAmount before
                // this win. With MaxAmount 100, a LastValueBeforeAdding of 100 gives true, while
                // 80 gives false even if the bank is now full.
                var fakeBankIsFull = PiggyBank.IsFull() && PiggyBank.LastValueBeforeAdding == PiggyBank.MaxAmount;
                var box = PiggyBox;
                // Handlers are attached before Play is called, so an event raised during Play
                // itself is still caught. Each handler removes itself, which makes it one-shot.
                _view.EventAnimationIsReady += ViewOnEventAnimationIsReady;
                _view.EventPartAnimationFinished += ViewOnEventPartAnimationFinished;
                _view.Play(box, PiggyBank.LastValueBeforeAdding, AddedAmount, PiggyBank.Coef, fakeBankIsFull, LocalizedText, PiggyBank.MaxAmount  );
            }
            else
            {
                OnAnimationFinished();
            }
        }

        private void ViewOnEventPartAnimationFinished(object sender, EventArgs eventArgs)
        {
            _view.EventPartAnimationFinished -= ViewOnEventPartAnimationFinished;
            _view.HideFake();
            OnAnimationFinished();
        }


        private void ViewOnEventAnimationIsReady(object sender, EventArgs eventArgs)
        {
            _view.EventAnimationIsReady -= ViewOnEventAnimationIsReady;
            // This is recomputed from the bank's current state. When the bank was already full, no
            // coins fly and completion comes only through the part-finished event.
            var fakeBankIsFull = PiggyBank.IsFull() && PiggyBank.LastValueBeforeAdding == PiggyBank.MaxAmount;
            if (!fakeBankIsFull)
            {
                StartAnimation(CurrencyItemType.Coins, CelebrationType.PiggyBank);
            }
        }

        /// <summary>
        /// Runs when the base class's coin move animation ends and hands off to the view's closing
        /// animation.
        /// </summary>
        protected override void OnAnimationMoveHolderManagerAnimationFinished()
        {
            _view.PlayFinishAnimation();
        }

        /// <summary>
        /// These overrides are empty, so Init's calls to them change nothing here; the view gets
        /// its amounts through Play instead.
        /// </summary>
        public override void SetCurrentValue(int amount)
        {
        }

        public override void SetAddedValue(int amount)
        {
        }
    }
}
