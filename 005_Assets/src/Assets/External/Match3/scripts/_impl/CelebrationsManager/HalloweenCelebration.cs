/*
 * Runs the Halloween seasonal event on top of the shared purchased-item celebration base. Bats are
 * its only currency, and "halloween_2018_" prefixes its profile, server-variable and flowchart
 * keys. The constructor builds a tutorial scenario that blocks saving, shows the start popup,
 * points at the HUD event button, grants the opening bats, highlights them and the first shop
 * item, then re-enables saving. The lifecycle overrides keep the match-3 bat mechanics and the
 * event music in step with the event state. A non-forced stop queues an ending popup, and a
 * wardrobe popup when needed, and keeps IsEndingInProgress true until the ending popup closes.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.External.Match3.scripts._api.Celebrations;
using Assets.scripts.Common.Chains;
using Assets.scripts.Common.Scenarios.Global;
using Assets.scripts.Common.Scenarios.Global.Conditions;
using Assets.scripts.Common.Scenarios.Global.Priority;
using Assets.scripts.Common.Scenarios.Global.Commands;
using Assets.scripts.Common.States.Narrative;
using Common;
using WelriNex;
using Fungus;
using Lean;
using Match3;
using Match3Museum;
using UnityEngine;

namespace Assets.External.Match3.scripts._impl.CelebrationsManager
{
    /// <summary>
    /// The instance is its own ITransactionHolder: the tutorial's save block and the scenario's
    /// completion callback both pass this to the save manager.
    /// </summary>
    public class HalloweenCelebration : BaseHandlePurchasedItemCelebration, ITransactionHolder
    {
        private readonly IUIQueue _uiQueue;
        private readonly IEventMusicSeeker _musicSeeker;
        private readonly IMatch3ObjectivesManager _match3ObjectivesManager;
        private readonly IMatchingHandler _matchingHandler;
        private readonly IMatch3LevelManager _levelManager;

        /// <summary>
        /// A separate holder for the transaction that HandleStartItemBuying opens and
        /// OnRestingState closes, kept apart from this instance, which the tutorial uses as its own
        /// holder.
        /// </summary>
        private readonly EmptyTransactionHolder _transactionHolderForRewards = new EmptyTransactionHolder();

        /// <summary>
        /// Set by a non-forced stop and cleared by HandleEndWindowClosed; IsEndingInProgress
        /// reports it.
        /// </summary>
        private bool _isReadyToShowEndWindow;
        private readonly ICharactersCustomizationManager _customizationManager;
        private readonly IHalloweenM3Mechanics _halloweenM3Mechanics;

        public override bool IsEndingInProgress
        {
            get { return _isReadyToShowEndWindow; }
        }

        public override bool HasResourcesInHUD
        {
            get { return true; }
        }

        public override string IsStartedFlowchartVariableName
        {
            get { return "halloween_2018_start_event"; }
        }

        public override string CelebrationNameKey
        {
            get { return "halloween_event_popup_header"; }
        }

        public override string CelebrationMainImageName
        {
            get { return "time-event-image-halloween"; }
        }

        public override string EventId
        {
            get { return "halloween"; }
        }

        /// <summary>
        /// No mechanics object is exposed here; the bat mechanics are driven directly through
        /// _halloweenM3Mechanics.
        /// </summary>
        public override IEventMechanics EventMechanics
        {
            get { return null; }
        }

        public HalloweenCelebration(
            IServerTimeLoader serverTimeLoader,
            IAdManager adManager,
            IQuavinorLogger quavinorLogger,
            IGameInitializator initializator,
            ISaveManager saveManager,
            IGameLoop gameLoop,
            IServerVariablesLoader serverVariablesLoader,
            IScenariosManager scenariosManager,
            ICoroutine coroutine, 
            IPlayerWallet playerWallet, 
            IPlayerProgress playerProgress, 
            IPoolManager poolManager, 
            IFlowchart flowchart, 
            IEventsRewardConfig eventsRewardConfig,
            ICelebrationRewardsManager celebrationRewardsManager,
            IObjectivesManager objectivesManager,
            IProgressConfig progressConfig,
            IUIQueue uiQueue,
            IUIManager uiManager,
            IResourcesManager resourcesManager,
            ILocationMap locationMap,
            IAudioManager audioManager,
            ICelebrationsConfig config,
            IMatch3ObjectivesManager match3ObjectivesManager,
            IMatchingHandler matchingHandler,
            IMatch3LevelManager levelManager,
            ICharactersCustomizationManager customizationManager,
            IChainsFilterAggregator chainsFilterAggregator,
            IConditionsManager conditionsManager,
            INarrativeStatesModel narrativeStatesModel)
            : base(
                serverTimeLoader,
                adManager,
                quavinorLogger,
                initializator,
                saveManager,
                gameLoop,
                serverVariablesLoader,
                scenariosManager,
                coroutine,
                playerWallet,
                playerProgress,
                poolManager,
                CurrencyItemType.Bats,
                CurrencyItemType.Bats.ToString(),
                CelebrationType.Halloween,
                string.Empty,
                flowchart,
                eventsRewardConfig,
                celebrationRewardsManager,
                objectivesManager,
                progressConfig,
                resourcesManager,
                uiQueue,
                uiManager,
                locationMap,
                config,
                chainsFilterAggregator,
                conditionsManager,
                narrativeStatesModel)
        {
            // All three prefixes are the same "halloween_2018_" string that also begins the start
            // flag, the tutorial scenario name and the final-success variable read on stop.
            UserProfileCelebrationPrefix = "halloween_2018_";
            VariablesCelebrationPrefix = "halloween_2018_";
            FlowchartCelebrationPrefix = "halloween_2018_";

            _uiQueue = uiQueue;
            _match3ObjectivesManager = match3ObjectivesManager;
            _matchingHandler = matchingHandler;
            _levelManager = levelManager;
            _customizationManager = customizationManager;
            // Taken from the pool manager. Enabled by StartEventInternal and disabled by last
            // call, inactivity and stop; ApplyParams sets its per-level bat cap.
            _halloweenM3Mechanics = _poolManager.Create<HalloweenM3Mechanics>();

            _musicSeeker = new EventMusicSeeker(audioManager, "Audio/ambience/m_main_loop_halloween");

            // A single currency entry, with bats in all four slots.
            Currencies = new List<CasualCurrency>
            {
                new CasualCurrency(CurrencyItemType.Bats, CurrencyItemType.Bats, CurrencyItemType.Bats, CurrencyItemType.Bats)
            }.AsReadOnly();

            CarouselWindow = LogicAtomWindow.ADD_BATS_WINDOW;
            IsCarouselTutorialNeeded = true;

            CreateTutorial();
        }

        /// <summary>
        /// Assembles Tutorial from seven commands in the order they are listed. Save blocking wraps
        /// the steps, and the completion callback stops the transaction held by this instance.
        /// </summary>
        private void CreateTutorial()
        {
            var bats = CurrencyItemType.Bats;
            // Stays 0 when chapter 0 of the Halloween chain has no levels, or its first level has
            // no stages. For example, if the first stage's _amountStartForComplete is 30,
            // giveBatsCommand grants 30 bats and step 2 receives "30" as its text parameter.
            var batsStartAmount = 0;

            var levelsInfo = _levelsConfig.GetLevelsInfoByChapter(StoryChainType.HalloweenEvent, 0);
            if (levelsInfo.Length > 0)
            {
                var levelInfo = levelsInfo[0];
                if (levelInfo.Stages != null && levelInfo.Stages.Count > 0)
                {
                    batsStartAmount = levelInfo.Stages[0]._amountStartForComplete;
                }
            }

            // Blocks saving with this instance as holder; enableSaveCommand inside endStep passes
            // false to lift the block.
            var blockSaveCommand = _poolManager.Create<BlockSaveCommand>(_saveManager, this, true);

            // Gated by the usual four checks: the HUD is on top, and no flowchart actions,
            // tutorials or level loading are running. The start popup is queued at Level5, and
            // blockSaveCommand is passed to the same conditional command.
            var startLevelScenarioCommand = _poolManager.Create<ConditionalScenarioCommand>
            (
                new FuncOneTimeCondition(() => true),
                _poolManager.Create<MultiplePopupCondition>(
                    new List<IScenarioCondition>
                    {
                        _poolManager.Create<TopWindowCondition>(LogicAtomWindow.HUD),
                        _poolManager.Create<NoActionsInFlowchartCondition>(),
                        _poolManager.Create<NoTutorialsCondition>(),
                        _poolManager.Create<NoLoadingLevelCondition>(),
                    }),
               _poolManager.Create<ShowPopupInQueueScenarioCommand>(LogicAtomWindow.HALLOWEEN_EVENT_START_WINDOW, UIQueuePriority.Level5),
                blockSaveCommand
            );

            // Sets the flowchart variable named by IsStartedFlowchartVariableName to true.
            var setFlowchartVariableScenarioCommand = _poolManager.Create<SetFlowchartVariableScenarioCommand>
            (
                IsStartedFlowchartVariableName,
                true
            );

            // Arrow on the HUD. The only enabled button is the HUD open-event source, keyed by the
            // celebration type cast to int, and tapping elsewhere does not close the step.
            var batsArrowCommand = _poolManager.Create<ConditionalScenarioCommand>
            (
                new FuncOneTimeCondition(() => true),
                _poolManager.Create<MultiplePopupCondition>(
                    new List<IScenarioCondition>
                    {
                        _poolManager.Create<TopWindowCondition>(LogicAtomWindow.HUD),
                        _poolManager.Create<NoActionsInFlowchartCondition>(),
                        _poolManager.Create<NoTutorialsCondition>(),
                        _poolManager.Create<NoLoadingLevelCondition>(),
                    }),
                 _poolManager.Create<PrePointOnUIElementScenarioCommand>
                 (
                     new TutorialStepData
                     {
                         useArrow = true,
                         stepText = "halloween_event_tutorial_step1",
                         isCloseWindowByTap = false,
                         arrowOffset = new Vector3(-0.5f, 0.5f, 0),
                         tutorPanelPos = new Vector3(0f, -430f, 0f),
                         areaScale = new Vector3(40f, 40f, 0),
                         EnabledButton = new TutorialButtonInfo(EventSources.HUD_OPEN_EVENT, (int)CelebrationType),
                         angle = 225f,
                         PrefabOverride = "HalloweenEventTutorial",
                     },
                     LogicAtomWindow.HUD,
                    EventSources.HUD_OPEN_EVENT,
                    new List<EventSources>(),
                    (int) CelebrationType
                 )
            );

            // Grants batsStartAmount bats under the "halloween_event_initial_reward" key, so the
            // amount can be 0 as described above.
            var giveBatsCommand = _poolManager.Create<AddMoneyCommand>
            (
                bats,
                batsStartAmount,
                "halloween_event_initial_reward",
                false
            );

            // Waits only for the event window to be on top, with no HUD checks, and shows step 2
            // with the granted amount as its text parameter.
            var showBatsCommand = _poolManager.Create<ConditionalScenarioCommand>
            (
                new FuncOneTimeCondition(() => true),
                _poolManager.Create<TopWindowCondition>(LogicAtomWindow.HALLOWEEN_EVENT_WINDOW),
                _poolManager.Create<PrePointOnUIElementScenarioCommand>
                (
                    new TutorialStepData
                    {
                        useArrow = true,
                        stepText = "halloween_event_tutorial_step2",
                        stepTextParams = new List<string>(){batsStartAmount.ToString()},
                        isCloseWindowByTap = true,
                        arrowOffset = new Vector3(-0.5f, 0.5f, 0),
                        tutorPanelPos = new Vector3(0f, -430f, 0f),
                        areaScale = new Vector3(40f, 30f, 0),
                        EnabledButton = new TutorialButtonInfo(EventSources.WND_TUTORIAL_BTN_CLOSE, 0),
                        angle = 225f,
                        PrefabOverride = "HalloweenEventTutorial",
                    },
                    LogicAtomWindow.HALLOWEEN_EVENT_WINDOW,
                    EventSources.WND_CELEBRATION_CURRENCY,
                    new List<EventSources>(),
                    0
                ),
                 false
            );

            var enableSaveCommand = _poolManager.Create<BlockSaveCommand>(_saveManager, this, false);

            // Its condition holds only when there is a first shop item that is available and not
            // yet bought.
            var showShopArrowCommand = _poolManager.Create<ConditionalScenarioCommand>
            (
                new FuncOneTimeCondition(() => PurchasableItems.Count > 0 && PurchasableItems[0].IsAvailableForPurchase && !PurchasableItems[0].IsBought),
                _poolManager.Create<TopWindowCondition>(LogicAtomWindow.HALLOWEEN_EVENT_WINDOW),
                _poolManager.Create<PrePointOnUIElementScenarioCommand>
                (
                    new TutorialStepData
                    {
                        useArrow = true,
                        stepText = "halloween_event_tutorial_step3",
                        isCloseWindowByTap = true,
                        arrowOffset = new Vector3(-0.5f, 0.5f, 0),
                        tutorPanelPos = new Vector3(0f, 0f, 0f),
                        areaScale = new Vector3(50f, 40f, 0),
                        EnabledButton = new TutorialButtonInfo(EventSources.WND_CELEBRATION_BUY_ITEM, 0),
                        angle = 225f,
                        PrefabOverride = "HalloweenEventTutorial",
                    },
                    LogicAtomWindow.HALLOWEEN_EVENT_WINDOW,
                    EventSources.WND_CELEBRATION_BUY_ITEM,
                    new List<EventSources>(),
                    0
                )
            );
            // Marked non-blocking, unlike the other conditional steps.
            showShopArrowCommand.IsBlocking = false;

            // Final gate under the same four HUD checks; its only action is lifting the save
            // block.
            var endStep = _poolManager.Create<ConditionalScenarioCommand>
            (
                new FuncOneTimeCondition(() => true),
                _poolManager.Create<MultiplePopupCondition>(
                    new List<IScenarioCondition>
                    {
                        _poolManager.Create<TopWindowCondition>(LogicAtomWindow.HUD),
                        _poolManager.Create<NoActionsInFlowchartCondition>(),
                        _poolManager.Create<NoTutorialsCondition>(),
                        _poolManager.Create<NoLoadingLevelCondition>(),
                    }),
                enableSaveCommand
            );

            Tutorial = _poolManager.Create<Scenario>("halloween_2018_tutorial", new List<IScenarioCommand>
            {
                startLevelScenarioCommand,
                setFlowchartVariableScenarioCommand,
                batsArrowCommand,
                giveBatsCommand,
                showBatsCommand,
                showShopArrowCommand,
                endStep
            }, () =>
            {
                // Stops the save transaction held by this instance once the scenario completes.
                _saveManager.StopTransaction(this);
            });
        }

        /// <summary>
        /// Opens a save transaction under the rewards holder; OnRestingState stops it.
        /// </summary>
        public override void HandleStartItemBuying()
        {
            _saveManager.StartTransaction(_transactionHolderForRewards);
        }

        protected override string EndingEventBlockName
        {
            get { return "Halloween_End"; }
        }

        public override StoryChainType StoryChainType
        {
            get
            {
                return StoryChainType.HalloweenEvent;
            }
        }

        public override LogicAtomWindow LogicAtomWindowForRewards
        {
            get { return LogicAtomWindow.HALLOWEEN_EVENT_WINDOW; }
        }

        public override CurrencyItemType CurrencyRewardType
        {
            get { return CurrencyItemType.Bats; }
        }

        protected override bool CanStartEventInner(bool tryToRestartEvent)
        {
            // On top of the base rules, the event can't start until objectives have been loaded.
            return base.CanStartEventInner(tryToRestartEvent)
                   && WereObjectivesLoaded;
        }

        protected override bool IsAnyGoodsOnSale()
        {
            return PurchasableItems.Any(i => !i.IsBought);
        }

        /// <summary>
        /// True if the first unbought item is affordable, or if any reward is untaken and takeable.
        /// The loop returns on its first pass or breaks, so only that first unbought item's price
        /// is tested. Example: with A bought, B costing 100, C costing 10 and 50 bats, B fails, C
        /// is never tried, and the result rests on the rewards.
        /// </summary>
        protected override bool IsAnyPossiblePurchases()
        {
            var purchaseItems = PurchasableItems;
            var itemsToBuy = purchaseItems.Where(t => !t.IsBought).ToList();
            if (itemsToBuy.Any())
            {
                foreach (var item in itemsToBuy)
                {
                    if (!_playerWallet.CanSpend(CurrencyPack.FromItem(CurrencyItem.FromAnotherItem(item.Price))))
                    {
                        break;
                    }
                    return true;
                }
            }

            return RewardInfoList.Any() && RewardInfoList.Any(t => !t.IsTaken && t.CanTakeReward);
        }

        protected override int GetBoughtItemsCount()
        {
            return PurchasableItems.Count(t => t.IsBought);
        }

        protected override void EnterStopInternal(bool force = false)
        {
            // A forced stop skips the ending popups and goes straight to disabling the mechanics,
            // stopping the music and the base stop.
            if (!force)
            {
                // Set before queueing, so IsEndingInProgress is already true while the popup waits
                // its turn.
                _isReadyToShowEndWindow = true;
                // Soft-stops the Halloween story chain, naming the "Halloween_End" block.
                _flowchart.SoftStopStoryChain(StoryChainType.HalloweenEvent, EndingEventBlockName);
                // The HUD popup receives the flowchart's "halloween_2018_success_final" flag as
                // its Action parameter and waits on the same four checks at Level5.
                var window = _uiQueue.AddPopupToQueue(
                    LogicAtomWindow.HUD, new Dictionary<TypeOfParam, object>
                    {
                        {
                            TypeOfParam.Action,
                            _flowchart.GetBooleanVariable("halloween_2018_success_final")
                        }
                    }, _poolManager.Create<MultiplePopupCondition>(
                        new List<IScenarioCondition>
                        {
                            _poolManager.Create<TopWindowCondition>(LogicAtomWindow.HUD),
                            _poolManager.Create<NoActionsInFlowchartCondition>(),
                            _poolManager.Create<NoTutorialsCondition>(),
                            _poolManager.Create<NoLoadingLevelCondition>(),
                        }), UIQueuePriority.Level5, true);

                // The close handler is attached before Show, so it is already in place whenever
                // the popup closes.
                window.Closed += HandleEndWindowClosed;
                window.Show();
                // The wardrobe popup, with the wardrobe tab and this character as parameters, is
                // queued only while the "GraceHalloween" appearance is not owned.
                var wardrobeUI = LogicAtomWindow.WARDROBE_WINDOW;
                var characterName = "GraceHalloween";
                if (!_customizationManager.IsAppearanceOwned(characterName))
                {
                    _uiQueue.AddPopupToQueue(wardrobeUI, new Dictionary<TypeOfParam, object>
                    {
                        {TypeOfParam.Item, ObjectiveTabsType.Wardrobe},
                        {TypeOfParam.Character, characterName}
                    }, _poolManager.Create<MultiplePopupCondition>(
                        new List<IScenarioCondition>
                        {
                            _poolManager.Create<TopWindowCondition>(LogicAtomWindow.HUD),
                            _poolManager.Create<NoActionsInFlowchartCondition>(),
                            _poolManager.Create<NoTutorialsCondition>(),
                            _poolManager.Create<NoLoadingLevelCondition>(),
                        }), UIQueuePriority.Level5, false).Show();
                }
            }

            // Runs for both forced and non-forced stops, before the base stop.
            _halloweenM3Mechanics.Disable();
            _musicSeeker.StopMainMusic();
            base.EnterStopInternal(force);
        }

        /// <summary>
        /// Detaches itself from the ShowWindowInfo that raised it, so it runs once per popup, then
        /// clears the ending flag.
        /// </summary>
        private void HandleEndWindowClosed(object sender, System.EventArgs eventArgs)
        {
            ((ShowWindowInfo)sender).Closed -= HandleEndWindowClosed;
            _isReadyToShowEndWindow = false;
        }

        protected override void StartEventInternal()
        {
            // The base start runs first, then the music starts and the bat mechanics are enabled.
            base.StartEventInternal();
            _musicSeeker.StartMainMusic();
            _halloweenM3Mechanics.Enable();
        }

        protected override void ContinueEventWhenTimeIsOverForPlayerInternal()
        {
            // Continuing after the player's time is over restarts the music but does not touch the
            // mechanics.
            base.ContinueEventWhenTimeIsOverForPlayerInternal();
            _musicSeeker.StartMainMusic();
        }

        protected override void ApplyParams(Dictionary<string, object> json)
        {
            base.ApplyParams(json);
            // Reads "max_bats_per_level" from the server parameters, passing 250 as the fallback
            // value.
            _halloweenM3Mechanics.SetMaxBatsPerLevel(ParseUtils.Parse<int>("max_bats_per_level", json, 250));
        }

        protected override void EnterLastCallInternal()
        {
            base.EnterLastCallInternal();
            // Last call disables the mechanics but leaves the music playing; only inactivity and
            // stop end it.
            _halloweenM3Mechanics.Disable();
        }

        protected override void EnterInactiveForPlayerInternal(bool force)
        {
            base.EnterInactiveForPlayerInternal(force);
            _halloweenM3Mechanics.Disable();
            _musicSeeker.StopMainMusic();
        }

        protected override void OnRestingState()
        {
            // Stops the transaction that HandleStartItemBuying opened under the rewards holder.
            _saveManager.StopTransaction(_transactionHolderForRewards);
        }
    }
}
