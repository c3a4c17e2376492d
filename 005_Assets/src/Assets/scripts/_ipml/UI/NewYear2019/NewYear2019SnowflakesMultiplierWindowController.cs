/*
 * Controller for a modal popup that shows how many hours remain in the New Year 2019 celebration
 * and which reward multiplier applies. Show creates the view and reads the celebration timer from
 * the celebrations manager. It rounds the remaining seconds up to whole hours, with a floor of
 * two, and puts that number into a localized description. It then shows the multiplier stored for
 * the celebration currency group, or the manager's default if there is none. Both buttons only
 * close the window.
 */
using System.Collections.Generic;
using Assets.External.Match3.scripts._api.Celebrations;
using Assets.scripts.Common.Bindings;
using Assets.scripts.Common.Rewards;
using Assets.scripts.Common.States;
using Common;
using LocalizationSystem;
using UnityEngine;

namespace Assets.scripts._ipml.UI.NewYear2019
{
    public class NewYear2019SnowflakesMultiplierWindowController : Window
    {
        private readonly IRewardsMultiplierManager _rewardsMultiplierManager;
        private readonly ICurrencyBindings _currencyBindings;
        private readonly IImprovedCelebrationsManager _improvedCelebrationsManager;

        public NewYear2019SnowflakesMultiplierWindowController(LogicAtomWindow logicAtomWindow,
            IRewardsMultiplierManager rewardsMultiplierManager, ICurrencyBindings currencyBindings,
            IImprovedCelebrationsManager improvedCelebrationsManager)
        {
            _rewardsMultiplierManager = rewardsMultiplierManager;
            _currencyBindings = currencyBindings;
            _improvedCelebrationsManager = improvedCelebrationsManager;
        }

        public override bool IsModal { get { return true;
        } }

        public override LogicAtomWindow TypeWindow
        {
            get { return LogicAtomWindow.NEWYEAR2019_EVENT_MULTIPLIER_WINDOW; }
        }

        protected override void OnBindAction(UIBinder<EventSources> binder)
        {
            binder.BindAction(EventSources.WND_NEWYEAR2019_EVENT_MULTIPLIER_WINDOW_OK,
                (s, s1) => true, HandleCloseClick);
            binder.BindAction(EventSources.WND_NEWYEAR2019_EVENT_MULTIPLIER_WINDOW_CLOSE,
                (s, s1) => true, HandleCloseClick);
        }

        public override void Show(UIBinder<EventSources> binder, ILocalizationManager localizationManager,
            Dictionary<TypeOfParam, object> args)
        {
            base.Show(binder, localizationManager, args);

            var view = CreateView<NewYear2019SnowflakesMultiplierWindow>(binder,
                "NewYear2019SnowflakesMultiplierWindow", GUILayer.Popups, 0, true, true, false);

            var celebration =
                _improvedCelebrationsManager.GetCelebration<IImprovedCelebration>(CelebrationType.NewYear2019);
            // Stays 0 when no NewYear2019 celebration is found, and the floor below then raises it
            // to 2.
            var hours = 0;

            if (celebration != null)
            {
                var timer = _improvedCelebrationsManager.GetCelebrationTimer(celebration);
                var timeSpan = System.TimeSpan.FromSeconds(timer.TimeLeft);
                // Rounds partial hours up: 3 h 10 min (11400 s) gives TotalHours of about 3.17,
                // which becomes 4.
                hours = (int)Mathf.Ceil((float)timeSpan.TotalHours);
            }

            // Any value below 2, including 0 and negative time, is shown as 2.
            if (hours < 2)
            {
                hours = 2;
            }

            view.SetTimeLeftInfo(string.Format(GetLocalizedString("newyear2019snowflakesmultiplierwindow_frame_description_text"), hours));

            var currency = _currencyBindings.GetCurrencyByGroup(CurrencyGroups.Celebration);
            // The default is used when no celebration currency is bound, and also when that
            // currency has no multiplier of its own.
            if (currency != null && _rewardsMultiplierManager.HasMultiplier(currency))
            {
                view.SetMultiplier(_rewardsMultiplierManager.GetMultiplier(currency));
            }
            else
            {
                view.SetMultiplier(_rewardsMultiplierManager.GetDefaultMultiplier());        
            }

        }

        private void HandleCloseClick(int obj)
        {
            Close();
        }
    }
}
