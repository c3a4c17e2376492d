using System;
using System.Collections.Generic;
using Assets.scripts.Common.Bindings;
using Assets.scripts.Common.HUD;
using Assets.scripts.Common.HUD.UpdateHudActions;
using Common;

namespace Match3Museum
{
    /// <summary>
    /// The HUD window: its view shows the lives, the time to the next life and the wallet's
    /// currencies, updated through the HUD commands executer whenever they change.
    /// </summary>
    public class HudWindowController : Window
    {
        private readonly IHudCommandsExecuter _hudCommandsExecuter;
        private readonly IHUDVisualMoneyValueHolder _visualMoneyValueHolder;
        private readonly ICurrencyBindings _currencyBindings;
        private readonly IPlayerWallet _playerWallet;
        private readonly IEnergyManager _livesManager;
        private IHud _hudView;

        public HudWindowController(LogicAtomWindow windowType, IHudCommandsExecuter hudCommandsExecuter,
            IHUDVisualMoneyValueHolder visualMoneyValueHolder, ICurrencyBindings currencyBindings, IPlayerWallet playerWallet,
            IEnergiesManager energiesManager) : base(windowType)
        {
            _hudCommandsExecuter = hudCommandsExecuter;
            _visualMoneyValueHolder = visualMoneyValueHolder;
            _currencyBindings = currencyBindings;
            _playerWallet = playerWallet;
            _livesManager = energiesManager.GetEnergyManager(CurrencyItemType.Lives);
        }

        public override void Show(UIBinder<EventSources> binder, LocalizationSystem.ILocalizationManager localizationManager, Dictionary<TypeOfParam, object> args)
        {
            base.Show(binder, localizationManager, args);
            _hudView = CreateView<HudView>(binder, "Hud");

            _playerWallet.CurrencyChanged += HandleCurrencyChanged;
            _livesManager.TimerChanged += HandleLivesTimerChanged;
            UpdateCurrencies();
            SetTimeTillNextLife(_livesManager.TimeBeforeNextEnergy);
        }

        protected override void OnClose()
        {
            _playerWallet.CurrencyChanged -= HandleCurrencyChanged;
            _livesManager.TimerChanged -= HandleLivesTimerChanged;
        }

        private void HandleCurrencyChanged(object sender, CurrencyPack e)
        {
            UpdateCurrencies();
        }

        private void HandleLivesTimerChanged(object sender, EventArgsGeneric<TimeSpan> e)
        {
            SetTimeTillNextLife(_livesManager.TimeBeforeNextEnergy);
        }

        private void UpdateCurrencies()
        {
            _hudCommandsExecuter.Add(new SetLifeHudCommand(_hudView, _playerWallet.GetLivesAmount().ToString(), _livesManager.UnlimitedEnergyStatus, null));
            _hudCommandsExecuter.Add(new SetMoneyHudCommand(_hudView, _visualMoneyValueHolder, _playerWallet.GetAmountByCurrency(CurrencyItemType.Coins)));
            _hudCommandsExecuter.Add(new SetCasualHudCommand(_currencyBindings, _playerWallet, _hudView));
        }

        private void SetTimeTillNextLife(TimeSpan time)
        {
            _hudCommandsExecuter.Add(new SetTimeTillNextLifeHudCommand(_hudView, time.ToString(@"mm\:ss")));
        }
    }
}
