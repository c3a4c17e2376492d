/*
 * Button controller for the New Year 2019 celebration that opens the New Year event window and,
 * when shown, displays the reward multiplier for the currency in the Celebration group. If that
 * multiplier isn't available yet, it subscribes to the multiplier manager's change event. It shows
 * the value once a change for that currency arrives with a true flag, then unsubscribes.
 */
using System;
using Assets.scripts.Common.Bindings;
using Common;
using Match3Museum;

namespace Assets.scripts._ipml.UI
{
    public class NewYear2019CelebrationButtonController : DefaultCelebrationButtonController
    {
        private readonly IUIManager _uiManager;
        private readonly Common.Rewards.IRewardsMultiplierManager _rewardsMultiplierManager;
        private readonly ICurrencyBindings _currencyBindings;
        private IEventUIWithMultiplier _view;

        public NewYear2019CelebrationButtonController(IGameLoop gameLoop,
            Func<string, string, bool> buttonsLocked,
            IUIManager uiManager,
            Common.Rewards.IRewardsMultiplierManager rewardsMultiplierManager,
            ICurrencyBindings currencyBindings, 
            Common.States.IImprovedCelebrationsManager celebrationsManager, 
            Assets.External.Match3.scripts._api.Celebrations.CelebrationType celebrationType) 
            : base(gameLoop, buttonsLocked, celebrationsManager, celebrationType)
        {
            _uiManager = uiManager;
            _rewardsMultiplierManager = rewardsMultiplierManager;
            _currencyBindings = currencyBindings;
        }

        public override EventSources EventSources
        {
            get { return global::EventSources.HUD_OPEN_NEWYEAR2019; }
        }

        public override void AttachView(IEventUI view)
        {
            base.AttachView(view);
            // The cast yields null when the view does not implement IEventUIWithMultiplier, so
            // ShowButton and the change handler need an attached view of that kind.
            _view = view as IEventUIWithMultiplier;
        }

        protected override void OpenPopup()
        {
            _uiManager.CreateWindow(
                LogicAtomWindow.NEWYEAR2019_EVENT_WINDOW,
                new System.Collections.Generic.Dictionary<TypeOfParam, object>(),
                0,
                false
                );
        }

        public override void ShowButton()
        {
            base.ShowButton();
            var currency = _currencyBindings.GetCurrencyByGroup(CurrencyGroups.Celebration);
            // Shows the multiplier right away only when the Celebration currency exists and
            // already has one; otherwise it waits for the change event.
            if (currency != null && _rewardsMultiplierManager.HasMultiplier(currency))
            {
                _view.ShowMultiplierInfo(_rewardsMultiplierManager.GetMultiplier(currency));
            }
            else
            {
                _rewardsMultiplierManager.MultiplierChanged += RewardsMultiplierManagerOnMultiplierChanged;
            }
        }

        private void RewardsMultiplierManagerOnMultiplierChanged(object sender, EventArgsGeneric<CurrencyItemType, bool> e)
        {
            var currency = _currencyBindings.GetCurrencyByGroup(CurrencyGroups.Celebration);
            // Events for other currencies, or with a false second value, are ignored and leave the
            // subscription in place.
            if (currency != null && e.SomeFirstObject == currency && e.SomeSecondObject)
            {
                // Unsubscribes before checking HasMultiplier, so a qualifying change ends the wait
                // even if no multiplier is then shown.
                _rewardsMultiplierManager.MultiplierChanged -= RewardsMultiplierManagerOnMultiplierChanged;
                if (_rewardsMultiplierManager.HasMultiplier(currency))
                {
                    _view.ShowMultiplierInfo(_rewardsMultiplierManager.GetMultiplier(currency));
                }
            }
        }
    }
}
