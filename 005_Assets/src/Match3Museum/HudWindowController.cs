using System;
using System.Collections.Generic;
using System.Linq;
using Assets.scripts.Common.Bindings;
using Assets.scripts.Common.HUD;
using Assets.scripts.Common.HUD.UpdateHudActions;
using Assets.scripts.Common.M3StartButtons;
using Assets.scripts.Common.States;
using Assets.scripts.Common.UnlockableContent;
using Common;

namespace Match3Museum
{
    /// <summary>
    /// The HUD window: its view shows the lives, the time to the next life and the wallet's
    /// currencies, updated through the HUD commands executer whenever they change; its buttons
    /// start the level, switch the mode and open the leaderboard and the objectives, unless a
    /// tutorial blocks them.
    /// </summary>
    public class HudWindowController : Window
    {
        private readonly IHudCommandsExecuter _hudCommandsExecuter;
        private readonly IHUDVisualMoneyValueHolder _visualMoneyValueHolder;
        private readonly ICurrencyBindings _currencyBindings;
        private readonly IPlayerWallet _playerWallet;
        private readonly IEnergyManager _livesManager;
        private readonly IUIManager _uiManager;
        private readonly IPoolManager _poolManager;
        private readonly IStartM3ButtonsAggregator _startM3ButtonsAggregator;
        private readonly IUnlockableContentManager _unlockableContentManager;
        private readonly INotificationOfferManager _notificationOfferManager;
        private IHud _hudView;

        public HudWindowController(LogicAtomWindow windowType, IHudCommandsExecuter hudCommandsExecuter,
            IHUDVisualMoneyValueHolder visualMoneyValueHolder, ICurrencyBindings currencyBindings, IPlayerWallet playerWallet,
            IEnergiesManager energiesManager, IUIManager uiManager, IPoolManager poolManager, IStartM3ButtonsAggregator startM3ButtonsAggregator,
            IUnlockableContentManager unlockableContentManager, INotificationOfferManager notificationOfferManager) : base(windowType)
        {
            _uiManager = uiManager;
            _poolManager = poolManager;
            _startM3ButtonsAggregator = startM3ButtonsAggregator;
            _unlockableContentManager = unlockableContentManager;
            _notificationOfferManager = notificationOfferManager;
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

        protected override void OnBindAction(UIBinder<EventSources> binder)
        {
            binder.BindAction(EventSources.HUD_START_MATCH3, IsButtonEnabled, id => _startM3ButtonsAggregator.GetCurrentController().HandleClick(), 0, null);
            binder.BindAction(EventSources.HUD_OPEN_GALLERY_BUTTON, IsButtonEnabled, id => OpenGallery(), 0, null);
            binder.BindAction(EventSources.HUD_OPEN_STORY_BUTTON, IsButtonEnabled, id => _poolManager.Create<SwitchGameStateCommand>(GameStateTypes.Story).Do(), 0, null);
            binder.BindAction(EventSources.HUD_OPEN_LEADERBOARD, IsButtonEnabled, id => _uiManager.CreateWindow(LogicAtomWindow.GALLERY_LEADERBOARD), 0, null);
            binder.BindAction(EventSources.HUD_OPEN_OBJECTIVE, IsButtonEnabled, id => _uiManager.CreateWindow(LogicAtomWindow.OBJECTIVE_WINDOW), 0, null);
            binder.BindAction(EventSources.HUD_ENABLE_NOTIFICATIONS_ACTION, IsButtonEnabled, id => _notificationOfferManager.EnableNotifications(), 0, null);
        }

        /// <summary>
        /// The blocked-buttons check: while the tutorial window shows a step, only the step's
        /// enabled buttons take a click.
        /// </summary>
        private bool IsButtonEnabled(string source, string id)
        {
            var tutorial = _uiManager.GetWindow(LogicAtomWindow.TUTORIAL_WINDOW) as Window;
            object data;
            if (tutorial == null || !tutorial.Args.TryGetValue(TypeOfParam.Object, out data) || !(data is TutorialStepData))
            {
                return true;
            }
            var step = (TutorialStepData)data;
            return new[] { step.EnabledButton }.Concat(step.AdditionalEnabledButtons)
                .Any(b => b != null && b.EventSource.ToString() == source && b.Id.ToString() == id);
        }

        private void OpenGallery()
        {
            if (_unlockableContentManager.IsUnlocked(UnlockableContentTypes.Gallery))
            {
                _poolManager.Create<SwitchGameStateCommand>(GameStateTypes.Gallery).Do();
            }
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
