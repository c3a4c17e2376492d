/*
 * Runs the HUD window. Show builds the HUD view, subscribes to events from the wallet, lives,
 * unlocks, offers, actions, leaderboards, gallery, start buttons, event resources, celebrations
 * and the HUD model, and then seeds the view with the current state. Handlers never touch the view
 * directly; each one queues commands on the HUD commands executer, carrying the view and the
 * values read at that moment. Every button action is bound together with IsButtonEnabled, which
 * lets a tutorial step limit clicks. Each event button controller is kept by its source until it
 * is removed. OnClose takes back every subscription Show made, so the two lists must stay matched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.External.Match3.scripts._api.Celebrations;
using Assets.scripts._ipml.UI;
using Assets.scripts.Common.Bindings;
using Assets.scripts.Common.EventResources;
using Assets.scripts.Common.Gallery;
using Assets.scripts.Common.Gallery.Floors;
using Assets.scripts.Common.Gallery.Visual;
using Assets.scripts.Common.HUD;
using Assets.scripts.Common.HUD.UpdateHudActions;
using Assets.scripts.Common.HUD.UpdateHudCommands;
using Assets.scripts.Common.Leaderboards;
using Assets.scripts.Common.M3StartButtons;
using Assets.scripts.Common.NewItemsNotifications;
using Assets.scripts.Common.States;
using Assets.scripts.Common.UnlockableContent;
using Common;

namespace Match3Museum
{
    /// <summary>
    /// The HUD window: its view shows the lives, the time to the next life, the wallet's
    /// currencies and what else the HUD shows, updated through the HUD commands executer whenever
    /// it changes; its buttons start the level, switch the mode and open the leaderboard and the
    /// objectives, unless a tutorial blocks them. It gives the start button in use its view.
    /// </summary>
    public class HudWindowController : Window, IM3ButtonsAttacher
    {
        private readonly IHudCommandsExecuter _hudCommandsExecuter;
        private readonly IHUDVisualMoneyValueHolder _visualMoneyValueHolder;
        private readonly ICurrencyBindings _currencyBindings;
        private readonly IPlayerWallet _playerWallet;
        /// <summary>
        /// The lives energy manager, taken from the energies manager in the constructor.
        /// </summary>
        private readonly IEnergyManager _livesManager;
        private readonly IUIManager _uiManager;
        private readonly IPoolManager _poolManager;
        private readonly IStartM3ButtonsAggregator _startM3ButtonsAggregator;
        private readonly IUnlockableContentManager _unlockableContentManager;
        private readonly INotificationOfferManager _notificationOfferManager;
        private readonly IActionsManager _actionsManager;
        private readonly IGameOfWhalesManager _gameOfWhalesManager;
        private readonly ILeaderboardsController _leaderboardsController;
        private readonly IServerVariablesLoader _serverVariablesLoader;
        private readonly IGalleryLocationController _galleryLocationController;
        private readonly IGalleryPictureModel _galleryPictureModel;
        private readonly IGalleryFloorHolder _galleryFloorHolder;
        private readonly IUnlockedFloorsStorage _unlockedFloorsStorage;
        private readonly INewItemsManager _newItemsManager;
        private readonly IActiveEventsResourcesManager _activeEventsResourcesManager;
        private readonly IActiveEventsResourcesConfig _activeEventsResourcesConfig;
        private readonly IResourcesManager _resourcesManager;
        private readonly IImprovedCelebrationsManager _celebrationsManager;
        private readonly ICarouselConfig _carouselConfig;
        private readonly IHudModel _hudModel;
        /// <summary>
        /// Controllers of the event buttons now shown, keyed by source. Entries are added on
        /// EventButtonInfoAdded and removed one by one on EventButtonInfoRemoved.
        /// </summary>
        private readonly Dictionary<EventSources, ICelebrationButtonController> _eventButtons = new Dictionary<EventSources, ICelebrationButtonController>();
        /// <summary>
        /// Celebration types from the last ActiveCelebrationsChanged, used to tell which ones
        /// started and which ones finished since then.
        /// </summary>
        private readonly HashSet<CelebrationType> _activeEvents = new HashSet<CelebrationType>();
        /// <summary>
        /// Both fields are set in Show before any subscription is made. Every handler and every
        /// queued command relies on them.
        /// </summary>
        private UIBinder<EventSources> _binder;
        private HudView _hudView;

        public HudWindowController(LogicAtomWindow windowType, IHudCommandsExecuter hudCommandsExecuter,
            IHUDVisualMoneyValueHolder visualMoneyValueHolder, ICurrencyBindings currencyBindings, IPlayerWallet playerWallet,
            IEnergiesManager energiesManager, IUIManager uiManager, IPoolManager poolManager, IStartM3ButtonsAggregator startM3ButtonsAggregator,
            IUnlockableContentManager unlockableContentManager, INotificationOfferManager notificationOfferManager, IActionsManager actionsManager,
            IGameOfWhalesManager gameOfWhalesManager, ILeaderboardsController leaderboardsController, IServerVariablesLoader serverVariablesLoader,
            IGalleryLocationController galleryLocationController, IGalleryPictureModel galleryPictureModel, IGalleryFloorHolder galleryFloorHolder,
            IUnlockedFloorsStorage unlockedFloorsStorage, INewItemsManager newItemsManager, IActiveEventsResourcesManager activeEventsResourcesManager,
            IActiveEventsResourcesConfig activeEventsResourcesConfig, IResourcesManager resourcesManager, IImprovedCelebrationsManager celebrationsManager,
            ICarouselConfig carouselConfig, IHudModel hudModel) : base(windowType)
        {
            _hudCommandsExecuter = hudCommandsExecuter;
            _visualMoneyValueHolder = visualMoneyValueHolder;
            _currencyBindings = currencyBindings;
            _playerWallet = playerWallet;
            // Only the lives energy manager is kept; the energies manager itself is not stored.
            _livesManager = energiesManager.GetEnergyManager(CurrencyItemType.Lives);
            _uiManager = uiManager;
            _poolManager = poolManager;
            _startM3ButtonsAggregator = startM3ButtonsAggregator;
            _unlockableContentManager = unlockableContentManager;
            _notificationOfferManager = notificationOfferManager;
            _actionsManager = actionsManager;
            _gameOfWhalesManager = gameOfWhalesManager;
            _leaderboardsController = leaderboardsController;
            _serverVariablesLoader = serverVariablesLoader;
            _galleryLocationController = galleryLocationController;
            _galleryPictureModel = galleryPictureModel;
            _galleryFloorHolder = galleryFloorHolder;
            _unlockedFloorsStorage = unlockedFloorsStorage;
            _newItemsManager = newItemsManager;
            _activeEventsResourcesManager = activeEventsResourcesManager;
            _activeEventsResourcesConfig = activeEventsResourcesConfig;
            _resourcesManager = resourcesManager;
            _celebrationsManager = celebrationsManager;
            _carouselConfig = carouselConfig;
            _hudModel = hudModel;
        }

        public override void Show(UIBinder<EventSources> binder, LocalizationSystem.ILocalizationManager localizationManager, Dictionary<TypeOfParam, object> args)
        {
            base.Show(binder, localizationManager, args);
            _binder = binder;
            // The view is created before any subscription, because every handler hands it to the
            // commands it queues.
            _hudView = CreateView<HudView>(binder, "Hud");

            _playerWallet.CurrencyChanged += HandleCurrencyChanged;
            _currencyBindings.BindingsChanged += HandleCurrencyChanged;
            _livesManager.TimerChanged += HandleLivesTimerChanged;
            _livesManager.EnergyDecremented += HandleLifeLost;
            _unlockableContentManager.UnlockStateChanged += HandleUnlockStateChanged;
            _notificationOfferManager.MaxLevelReachedNotificationStatus += HandleMaxLevelReachedNotificationStatus;
            _actionsManager.ActionPresented += HandleActionsChanged;
            _actionsManager.InitializedStateChanged += HandleActionsChanged;
            _gameOfWhalesManager.SpecialOfferShowingPlanned += HandleSpecialOfferShowingPlanned;
            _leaderboardsController.UpdateInProgressStateChanged += HandleLeaderboardsUpdateStateChanged;
            _serverVariablesLoader.VariablesLoaded += HandleServerVariablesLoaded;
            _galleryLocationController.VisualCreated += HandlePicturesChanged;
            _galleryFloorHolder.AfterCurrentFloorChanged += HandlePicturesChanged;
            _galleryPictureModel.CurrentPictureChanged += HandleCurrentPictureChanged;
            _startM3ButtonsAggregator.ControllerAdded += HandleStartButtonChanged;
            _startM3ButtonsAggregator.ControllerRemoved += HandleStartButtonChanged;
            _activeEventsResourcesManager.CelebrationCurrencyInfoAdded += HandleCelebrationCurrencyInfoAdded;
            _activeEventsResourcesManager.CelebrationCurrencyInfoRemoved += HandleCelebrationCurrencyInfoRemoved;
            _activeEventsResourcesManager.EventButtonInfoAdded += HandleEventButtonInfoAdded;
            _activeEventsResourcesManager.EventButtonInfoRemoved += HandleEventButtonInfoRemoved;
            _activeEventsResourcesManager.StartM3ButtonInfoAdded += HandleStartM3ButtonInfoAdded;
            _activeEventsResourcesManager.StartM3ButtonInfoRemoved += HandleStartM3ButtonInfoRemoved;
            _celebrationsManager.ActiveCelebrationsChanged += HandleActiveCelebrationsChanged;
            _hudModel.VisibleChanged += HandleGroupVisibleChanged;
            // Seeds the visibility of each group type from the model once. After that,
            // HandleGroupVisibleChanged queues a command only for the type that changed.
            foreach (HudGroupTypes type in Enum.GetValues(typeof(HudGroupTypes)))
            {
                _hudCommandsExecuter.Add(new SetGroupVisibleHudCommand(_hudView, type, _hudModel.IsVisible(type)));
            }
            // Initial state. The two handlers are called directly with null args, which neither of
            // them reads, so the gallery lock and the start button are set up before any event
            // arrives.
            UpdateCurrencies();
            SetTimeTillNextLife(_livesManager.TimeBeforeNextEnergy);
            HandleUnlockStateChanged(this, null);
            HandleStartButtonChanged(this, null);
        }

        protected override void OnBindAction(UIBinder<EventSources> binder)
        {
            // Both start sources call HandleStartClick, so the start button works whichever of the
            // two the view has bound it under. Every action here passes IsButtonEnabled, so a
            // tutorial step can block any of these buttons.
            binder.BindAction(EventSources.HUD_START_MATCH3, IsButtonEnabled, HandleStartClick, 0, null);
            binder.BindAction(EventSources.HUD_START_MATCH3_GALLERY, IsButtonEnabled, HandleStartClick, 0, null);
            binder.BindAction(EventSources.HUD_OPEN_GALLERY_BUTTON, IsButtonEnabled, id => OpenGallery(), 0, null);
            // The story and gallery buttons leave the HUD by running a pooled
            // SwitchGameStateCommand. The leaderboard, objectives and community buttons open
            // windows instead.
            binder.BindAction(EventSources.HUD_OPEN_STORY_BUTTON, IsButtonEnabled, id => _poolManager.Create<SwitchGameStateCommand>(GameStateTypes.Story).Do(), 0, null);
            binder.BindAction(EventSources.HUD_OPEN_LEADERBOARD, IsButtonEnabled, id => _uiManager.CreateWindow(LogicAtomWindow.GALLERY_LEADERBOARD), 0, null);
            binder.BindAction(EventSources.HUD_OPEN_OBJECTIVE, IsButtonEnabled, id => _uiManager.CreateWindow(LogicAtomWindow.OBJECTIVE_WINDOW), 0, null);
            binder.BindAction(EventSources.HUD_OPEN_FB_COMMUNITY, IsButtonEnabled, id => _uiManager.CreateWindow(LogicAtomWindow.FACEBOOK_COMMUNITY_WINDOW), 0, null);
            binder.BindAction(EventSources.HUD_ENABLE_NOTIFICATIONS_ACTION, IsButtonEnabled, id => _notificationOfferManager.EnableNotifications(), 0, null);
        }

        /// <summary>
        /// The blocked-buttons check: while the tutorial window shows a step, only the step's
        /// enabled buttons take a click.
        /// </summary>
        private bool IsButtonEnabled(string source, string id)
        {
            // The step is null, and every button is allowed, when there is no tutorial window,
            // when it is not a Window, or when its object arg is not a TutorialStepData.
            var step = (_uiManager.GetWindow(LogicAtomWindow.TUTORIAL_WINDOW) as Window)?.Args[TypeOfParam.Object] as TutorialStepData;
            if (step == null)
            {
                return true;
            }
            // Compares as strings. If a step enables HUD_OPEN_GALLERY_BUTTON with id 0, a check of
            // ("HUD_OPEN_GALLERY_BUTTON", "0") passes and ("HUD_START_MATCH3", "0") is refused. A
            // null EnabledButton, or null entries among the additional buttons, are skipped.
            return new[] { step.EnabledButton }.Concat(step.AdditionalEnabledButtons)
                .Any(b => b != null && b.EventSource.ToString() == source && b.Id.ToString() == id);
        }

        private void HandleStartClick(int id)
        {
            // The id is ignored. The start button controller in use decides what the click does,
            // so the main start button and the event start buttons behave alike.
            _startM3ButtonsAggregator.GetCurrentController().HandleClick();
        }

        private void OpenGallery()
        {
            // While the gallery is still locked, the click does nothing.
            if (_unlockableContentManager.IsUnlocked(UnlockableContentTypes.Gallery))
            {
                _poolManager.Create<SwitchGameStateCommand>(GameStateTypes.Gallery).Do();
            }
        }

        /// <summary>
        /// Gives the start button in use the HUD's start button view.
        /// </summary>
        public void ReAttachM3Button()
        {
            (_startM3ButtonsAggregator.GetCurrentController() as BaseM3StartButtonController)?.SetView(_hudView.M3StartButtonView);
        }

        protected override void OnClose()
        {
            // Each subscription from Show is undone one for one. An event left subscribed would
            // keep calling this controller and queuing commands for its view after close.
            _playerWallet.CurrencyChanged -= HandleCurrencyChanged;
            _currencyBindings.BindingsChanged -= HandleCurrencyChanged;
            _livesManager.TimerChanged -= HandleLivesTimerChanged;
            _livesManager.EnergyDecremented -= HandleLifeLost;
            _unlockableContentManager.UnlockStateChanged -= HandleUnlockStateChanged;
            _notificationOfferManager.MaxLevelReachedNotificationStatus -= HandleMaxLevelReachedNotificationStatus;
            _actionsManager.ActionPresented -= HandleActionsChanged;
            _actionsManager.InitializedStateChanged -= HandleActionsChanged;
            _gameOfWhalesManager.SpecialOfferShowingPlanned -= HandleSpecialOfferShowingPlanned;
            _leaderboardsController.UpdateInProgressStateChanged -= HandleLeaderboardsUpdateStateChanged;
            _serverVariablesLoader.VariablesLoaded -= HandleServerVariablesLoaded;
            _galleryLocationController.VisualCreated -= HandlePicturesChanged;
            _galleryFloorHolder.AfterCurrentFloorChanged -= HandlePicturesChanged;
            _galleryPictureModel.CurrentPictureChanged -= HandleCurrentPictureChanged;
            _startM3ButtonsAggregator.ControllerAdded -= HandleStartButtonChanged;
            _startM3ButtonsAggregator.ControllerRemoved -= HandleStartButtonChanged;
            _activeEventsResourcesManager.CelebrationCurrencyInfoAdded -= HandleCelebrationCurrencyInfoAdded;
            _activeEventsResourcesManager.CelebrationCurrencyInfoRemoved -= HandleCelebrationCurrencyInfoRemoved;
            _activeEventsResourcesManager.EventButtonInfoAdded -= HandleEventButtonInfoAdded;
            _activeEventsResourcesManager.EventButtonInfoRemoved -= HandleEventButtonInfoRemoved;
            _activeEventsResourcesManager.StartM3ButtonInfoAdded -= HandleStartM3ButtonInfoAdded;
            _activeEventsResourcesManager.StartM3ButtonInfoRemoved -= HandleStartM3ButtonInfoRemoved;
            _celebrationsManager.ActiveCelebrationsChanged -= HandleActiveCelebrationsChanged;
            _hudModel.VisibleChanged -= HandleGroupVisibleChanged;
        }

        private void HandleCurrencyChanged(object sender, EventArgs e)
        {
            UpdateCurrencies();
        }

        private void HandleLivesTimerChanged(object sender, EventArgsGeneric<TimeSpan> e)
        {
            // The time is read again from the lives manager rather than taken from the event.
            SetTimeTillNextLife(_livesManager.TimeBeforeNextEnergy);
        }

        private void HandleGroupVisibleChanged(object sender, EventArgsGeneric<HudGroupTypes, bool> e)
        {
            // SomeFirstObject carries the group type and SomeSecondObject its visibility.
            _hudCommandsExecuter.Add(new SetGroupVisibleHudCommand(_hudView, e.SomeFirstObject, e.SomeSecondObject));
        }

        private void HandleLifeLost(object sender, EventArgsGeneric<int> e)
        {
            // One lose-life animation is queued per decrement event, whatever amount the event
            // carries.
            _hudCommandsExecuter.Add(new PlayLoseLifeAnimationHudCommand(_hudView));
        }

        private void HandleUnlockStateChanged(object sender, UnlockableContentChangedEventArgs e)
        {
            // The gallery lock follows the gallery's current unlock state whatever content
            // changed, which is why Show can call this with null args.
            _hudCommandsExecuter.Add(new SetGalleryButtonStateHudCommand(_hudView, _unlockableContentManager.IsUnlocked(UnlockableContentTypes.Gallery)));
        }

        private void HandleMaxLevelReachedNotificationStatus(object sender, EventArgsGeneric<bool> e)
        {
            _hudCommandsExecuter.Add(new ShowMaxLevelReachedNotificationHudCommand(_hudView, e.SomeObject));
        }

        private void HandleActionsChanged(object sender, EventArgs e)
        {
            // On either event, both the count and the id lines are rebuilt from the manager's
            // whole action list.
            _hudCommandsExecuter.Add(new SetActionsHudCommand(_hudView, _actionsManager.Actions));
            _hudCommandsExecuter.Add(new SetActionsTimerTextsHudCommand(_hudView, _actionsManager.Actions));
        }

        private void HandleSpecialOfferShowingPlanned(object sender, EventArgsGeneric<SpecialOfferInfo> e)
        {
            // The view hides the offer info when the offer in the event is null.
            _hudCommandsExecuter.Add(new SetGameOfWhalesOfferInfoHudCommand(_hudView, e.SomeObject.offer));
        }

        private void HandleLeaderboardsUpdateStateChanged(object sender, EventArgs e)
        {
            // Plays the animator state "update" while the leaderboards update and "idle"
            // otherwise.
            _hudCommandsExecuter.Add(new SetLeaderboardsAnimatorStateCommand(_hudView, _leaderboardsController.IsUpdateInProgress ? "update" : "idle"));
        }

        private void HandleServerVariablesLoaded(object sender, EventArgsGeneric<IDataRepository> e)
        {
            // The community button is shown only when the loaded variables hold a non-empty
            // "facebook_community_url". A missing key falls back to the empty string and hides the
            // button.
            _hudCommandsExecuter.Add(new ShowFBCommunityButtonCommand(_hudView, !string.IsNullOrEmpty(e.SomeObject.Get("facebook_community_url", string.Empty))));
        }

        /// <summary>
        /// The floor's pictures while the gallery is shown: finished when collected, locked on a
        /// locked floor, new while their puzzle is; a picture's button scrolls to it.
        /// </summary>
        private void HandlePicturesChanged(object sender, EventArgs e)
        {
            var floor = _galleryFloorHolder.CurrentFloor;
            // Each room view model gives one picture, in order. The collected flag is passed as
            // is. The locked flag depends only on the floor, so it is the same for every picture.
            // A picture is new when some new puzzle item's id is the floor, an underscore and the
            // index: on a floor that prints as 2, the room at index 3 matches "2_3".
            var pictures = _galleryLocationController.GetViewModels().Select((room, index) => new HUDPictureItemDescription(room.IsPictureCollected,
                !_unlockedFloorsStorage.GetIsUnlocked(floor), _newItemsManager.GetItems(NewItemTypes.Puzzle).Any(item => item.Id == floor + "_" + index))).ToArray();
            // A picture's button sets TargetPictureNumber to its own index, the same index
            // SetPictures binds it under, and its clicks pass the tutorial check.
            _hudCommandsExecuter.Add(new SetPicturesHudCommand(_hudView, pictures, _binder, IsButtonEnabled, index => _galleryPictureModel.TargetPictureNumber = index));
            _hudCommandsExecuter.Add(new SetCurrentPictureIndexHudCommand(_hudView, _galleryPictureModel.CurrentPictureNumber));
            // The tips are shown only when the floor has more than one picture.
            if (pictures.Length > 1)
            {
                _hudCommandsExecuter.Add(new ShowGalleryTipsAnimationHudCommand(_hudView));
            }
        }

        private void HandleCurrentPictureChanged(object sender, EventArgsGeneric<int> e)
        {
            _hudCommandsExecuter.Add(new SetCurrentPictureIndexHudCommand(_hudView, e.SomeObject));
            // Any change of the current picture hides the tips that HandlePicturesChanged may have
            // shown.
            _hudCommandsExecuter.Add(new HideGalleryTipsAnimationHudCommand(_hudView));
        }

        private void HandleStartButtonChanged(object sender, EventArgsGeneric<IM3StartButtonController> e)
        {
            // Runs on both addition and removal. The HUD view is reattached to whichever
            // controller is current now, and then the button is shown and its show animation
            // played.
            _hudCommandsExecuter.Add(new ReattachM3ButtonCommand(_hudView, this));
            _hudCommandsExecuter.Add(new ShowMach3ButtonHudCommand(_hudView));
            _hudCommandsExecuter.Add(new PlayMatch3ButtonAnimationHudCommand(_hudView));
        }

        /// <summary>
        /// A click on an event's currency opens the window that sells more of it.
        /// </summary>
        private void HandleCelebrationCurrencyInfoAdded(object sender, EventArgsGeneric<EventSources> e)
        {
            // The click callback opens the window the carousel config maps to the clicked
            // currency.
            _hudCommandsExecuter.Add(new AddCelebrationCurrencyInfoCommand(_activeEventsResourcesConfig, _resourcesManager, _binder, _hudView, e.SomeObject, IsButtonEnabled,
                currency => _uiManager.CreateWindow(_carouselConfig.GetWindowByCurrency(currency)), null));
        }

        private void HandleCelebrationCurrencyInfoRemoved(object sender, EventArgsGeneric<EventSources> e)
        {
            _hudCommandsExecuter.Add(new RemoveCelebrationCurrencyInfoCommand(_activeEventsResourcesConfig, _binder, _hudView, e.SomeObject));
        }

        private void HandleEventButtonInfoAdded(object sender, EventArgsGeneric<EventSources> e)
        {
            // Assigning through the indexer replaces any controller already stored for the same
            // source instead of throwing.
            var controller = _eventButtons[e.SomeObject] = CreateEventButtonController(e.SomeObject);
            _hudCommandsExecuter.Add(new AddEventButtonInfoCommand(_activeEventsResourcesConfig, _resourcesManager, _binder, _hudView, e.SomeObject, controller, null, _celebrationsManager));
        }

        private void HandleEventButtonInfoRemoved(object sender, EventArgsGeneric<EventSources> e)
        {
            ICelebrationButtonController controller;
            // A removal for a source that was never added, or was already removed, is ignored.
            if (_eventButtons.TryGetValue(e.SomeObject, out controller))
            {
                _eventButtons.Remove(e.SomeObject);
                _hudCommandsExecuter.Add(new RemoveEventButtonInfoCommand(_activeEventsResourcesConfig, _binder, _hudView, e.SomeObject, controller));
            }
        }

        private ICelebrationButtonController CreateEventButtonController(EventSources source)
        {
            // The method group is converted once, so every pooled controller gets the same
            // tutorial check.
            Func<string, string, bool> check = IsButtonEnabled;
            // Halloween, Valentine2019 and NewYear2019 have controller types of their own.
            // Valentine and JurassicHall use the default controller with their own window. Any
            // other source, not only the restoration one, gets the default controller for
            // Restoration with the restoration window.
            switch (source)
            {
                case EventSources.HUD_OPEN_HALLOWEEN:
                    return _poolManager.Create<HalloweenCelebrationButtonController>(check, CelebrationType.Halloween);
                case EventSources.HUD_OPEN_VALENTINE2019:
                    return _poolManager.Create<Valentine2019CelebrationButtonController>(check, CelebrationType.Valentine2019);
                case EventSources.HUD_OPEN_NEWYEAR2019:
                    return _poolManager.Create<NewYear2019CelebrationButtonController>(check, CelebrationType.NewYear2019);
                case EventSources.HUD_OPEN_VALENTINE:
                    return _poolManager.Create<DefaultCelebrationButtonController>(check, CelebrationType.Valentine, source, LogicAtomWindow.VALENTINE_WINDOW);
                case EventSources.HUD_OPEN_JURASSIC:
                    return _poolManager.Create<DefaultCelebrationButtonController>(check, CelebrationType.JurassicHall, source, LogicAtomWindow.JURASSIC_HALL_EVENT_WINDOW);
                default:
                    return _poolManager.Create<DefaultCelebrationButtonController>(check, CelebrationType.Restoration, source, LogicAtomWindow.POSEIDON_RESTORATION_WINDOW);
            }
        }

        /// <summary>
        /// An event's start button starts the level of the start button in use, the event's own
        /// while it runs.
        /// </summary>
        private void HandleStartM3ButtonInfoAdded(object sender, EventArgsGeneric<EventSources> e)
        {
            // The click goes to HandleStartClick, the same path as the main start button, after
            // passing the tutorial check.
            _hudCommandsExecuter.Add(new AddStartM3ButtonInfoCommand(_activeEventsResourcesConfig, _resourcesManager, _binder, _hudView, e.SomeObject, IsButtonEnabled,
                HandleStartClick, null));
        }

        private void HandleStartM3ButtonInfoRemoved(object sender, EventArgsGeneric<EventSources> e)
        {
            _hudCommandsExecuter.Add(new RemoveStartM3ButtonInfoCommand(_activeEventsResourcesConfig, _binder, _hudView, e.SomeObject));
        }

        private void HandleActiveCelebrationsChanged(object sender, EventArgsGeneric<List<IImprovedCelebration>> e)
        {
            // Example: with {Halloween} stored and [Valentine] reported, Valentine gets a started
            // command, Halloween gets a finished one, and the stored set becomes {Valentine}. An
            // unchanged list queues nothing.
            var active = e.SomeObject.Select(c => c.Type).ToList();
            foreach (var type in active.Where(t => !_activeEvents.Contains(t)))
            {
                _hudCommandsExecuter.Add(new CheckEventStartedHudCommand(_hudView, type));
            }
            // The clear below must wait until this loop has run, because the query here reads
            // _activeEvents lazily while it is being enumerated.
            foreach (var type in _activeEvents.Where(t => !active.Contains(t)))
            {
                _hudCommandsExecuter.Add(new CheckEventFinishedHudCommand(_hudView, type));
            }
            _activeEvents.Clear();
            _activeEvents.UnionWith(active);
        }

        private void UpdateCurrencies()
        {
            // The celebration currency in use lights one indicator: Snowflakes2019, Hearts or
            // Hearts2019, DinoEggs, or Bats. Any other currency turns all four off.
            var celebrationCurrency = _currencyBindings.GetCurrencyByGroup(CurrencyGroups.Celebration);
            _hudCommandsExecuter.Add(new SetCasualStateHudCommand(_hudView, celebrationCurrency == CurrencyItemType.Snowflakes2019,
                celebrationCurrency == CurrencyItemType.Hearts || celebrationCurrency == CurrencyItemType.Hearts2019,
                celebrationCurrency == CurrencyItemType.DinoEggs, celebrationCurrency == CurrencyItemType.Bats));
            // Lives are shown as the wallet's amount in text, with the unlimited flag taken from
            // the lives manager and no icon.
            _hudCommandsExecuter.Add(new SetLifeHudCommand(_hudView, _playerWallet.GetLivesAmount().ToString(), _livesManager.UnlimitedEnergyStatus, null));
            _hudCommandsExecuter.Add(new SetMoneyHudCommand(_hudView, _visualMoneyValueHolder, _playerWallet.GetAmountByCurrency(CurrencyItemType.Coins)));
            _hudCommandsExecuter.Add(new SetCasualHudCommand(_currencyBindings, _playerWallet, _hudView));
            // Stars show the amount of whichever currency is bound to the narrative group.
            _hudCommandsExecuter.Add(new SetStarsHudCommand(_hudView, _playerWallet.GetAmountByCurrency(_currencyBindings.GetCurrencyByGroup(CurrencyGroups.Narrative))));
            _hudCommandsExecuter.Add(new SetDoubloonsHudCommand(_hudView, _playerWallet.GetAmountByCurrency(CurrencyItemType.Doubloons)));
        }

        private void SetTimeTillNextLife(TimeSpan time)
        {
            // The "mm\:ss" format shows only the minutes and seconds components. 4 minutes 7
            // seconds gives "04:07", and 1 hour 5 minutes 9 seconds gives "05:09".
            _hudCommandsExecuter.Add(new SetTimeTillNextLifeHudCommand(_hudView, time.ToString(@"mm\:ss")));
        }
    }
}
