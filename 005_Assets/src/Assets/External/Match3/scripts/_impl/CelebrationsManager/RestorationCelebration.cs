/*
 * Runs a restoration celebration whose progress is the number of won match-3 levels. The
 * constructor builds the event id from the interactive object name, then the counter and
 * story-chain type from that id, and hooks level start/finish events so a running level blocks the
 * event from starting. StartEventInternal subscribes to level wins and counter changes, and
 * EnterStopInternal removes both. Each accepted win increases the shared counter and grants
 * rewards. The counter change queues a levels popup and copies the count into a flowchart
 * variable. The end state is two flags: one cleared when the ending popup closes, one when the
 * flowchart comes back to rest.
 */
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
using Match3;
using Match3Museum;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using static Match3Museum.Popups.HUD.HUDPopup;

namespace Assets.External.Match3.scripts._impl.CelebrationsManager
{
    public class RestorationCelebration : BaseCelebration, IRestorationCelebration
    {
        private readonly IInteractiveObjectsController _interactiveObjectsController;
        private readonly IRestorationCounter _restorationCounter;
        private readonly IMatch3LevelManager _levelManager;
        private readonly IUIQueue _uiQueue;
        /// <summary>
        /// True between MetaGameStarted and BeforeMetaGameFinished. While true, CanStartEventInner
        /// refuses to start the event. A game-state overwrite can also clear it.
        /// </summary>
        private bool _m3LevelInProgress = false;
        private IScenarioCondition _endCelebrationCondition;
        private InteractiveObjectsNames _interactiveObjectsName;
        private readonly IRestorationCelebrationConfig _restorationCelebrationConfig;
        private readonly IChainsFilterAggregator _chainsFilterAggregator;
        private string _eventId;
        /// <summary>
        /// Null when StoryChainType has no member named "CelebrationSpecial_" plus EventId. In that
        /// case the intro and ending story-chain steps are skipped.
        /// </summary>
        private readonly StoryChainType? _storyChainType;
        /// <summary>
        /// Raised when a non-forced stop queues the ending popup, and cleared when that popup
        /// closes.
        /// </summary>
        private bool _isEndingPopupInProgress;
        /// <summary>
        /// Raised with the ending popup only when a story chain exists, and cleared once the
        /// flowchart reports it is resting again.
        /// </summary>
        private bool _isFlowchartEndingInProgress;

        public RestorationCelebration(IServerTimeLoader serverTimeLoader, IAdManager adManager, IQuavinorLogger quavinorLogger, IGameInitializator initializator, ISaveManager saveManager, IGameLoop gameLoop, IScenariosManager scenariosManager, ICoroutine coroutine, IPlayerWallet playerWallet, IPlayerProgress playerProgress, IPoolManager poolManager, IFlowchart flowchart, IInteractiveObjectsController interactiveObjectsController, IMatch3LevelManager levelManager, IUIQueue uiQueue, IEventsRewardConfig eventsRewardConfig, ICelebrationRewardsManager celebrationRewardsManager, ILocationMap locationMap, ICelebrationsConfig config, InteractiveObjectsNames interactiveObjectsName, IRestorationCelebrationConfig restorationCelebrationConfig, IUIManager uiManager, IChainsFilterAggregator chainsFilterAggregator, IConditionsManager conditionsManager, INarrativeStatesModel narrativeStatesModel)
            : base(serverTimeLoader,
                    adManager,
                    quavinorLogger,
                    initializator,
                    saveManager,
                    gameLoop,
                    scenariosManager,
                    coroutine,
                    playerWallet,
                    playerProgress,
                    poolManager,
                    CurrencyItemType.Unknown,
                    CurrencyItemType.Unknown.ToString(),
                    CelebrationType.Restoration,
                    interactiveObjectsName.ToString(),
                    flowchart,
                    eventsRewardConfig,
                    celebrationRewardsManager,
                    locationMap,
                    config,
                    uiManager,
                    chainsFilterAggregator,
                    conditionsManager,
                    narrativeStatesModel)
        {
            _interactiveObjectsController = interactiveObjectsController;
            _levelManager = levelManager;
            _uiQueue = uiQueue;
            _interactiveObjectsName = interactiveObjectsName;
            _restorationCelebrationConfig = restorationCelebrationConfig;
            _chainsFilterAggregator = chainsFilterAggregator;
            // All three prefixes are the same string: for a name X, each becomes "X_restoration_".
            UserProfileCelebrationPrefix = _interactiveObjectsName + "_restoration_";
            VariablesCelebrationPrefix = _interactiveObjectsName + "_restoration_";
            FlowchartCelebrationPrefix = _interactiveObjectsName + "_restoration_";
            // An empty collection, matching the CurrencyItemType.Unknown passed to the base. The
            // event sells nothing for currency.
            Currencies = new ReadOnlyCollection<CasualCurrency>(new List<CasualCurrency>());
            // These two are subscribed here rather than on event start, so the in-level flag is
            // already correct when CanStartEventInner is first asked.
            _levelManager.MetaGameStarted += DoWhenM3GameStarted;
            _levelManager.BeforeMetaGameFinished += DoWhenM3GameFinished;
            // Must be set before the next lines. CurrentProgressKey, the chain-type lookup and
            // CreateTutorial all read EventId, which returns this field.
            _eventId = _interactiveObjectsName + "_restoration";
            // The counter comes from the pool keyed by CurrentProgressKey, so for name X the key
            // is "X_restoration_current_progress".
            _restorationCounter = poolManager.Create<RestorationCounter>(CurrentProgressKey);
            try
            {
                // For EventId "X_restoration", the lookup is "CelebrationSpecial_X_restoration".
                // Enum.Parse throws when no member matches, and the catch turns any failure into
                // null.
                _storyChainType = (StoryChainType) Enum.Parse(typeof(StoryChainType), "CelebrationSpecial_" + EventId);
            }
            catch (Exception)
            {
                _storyChainType = null;
            }
            // Only this handler clears _isFlowchartEndingInProgress during normal play, so it is
            // hooked for the object's whole lifetime.
            _flowchart.RestingStateChanged += HandleRestingStateChanged;
            // Runs after _eventId is set because the tutorial key and the start variable name are
            // derived from it.
            CreateTutorial();
            Restartable = true;
        }

        public override int Progress
        {
            get { return _restorationCounter.CurrentProgress; }
        }

        public override bool IsEndingInProgress
        {
            get
            {
                // Either pending part of the ending keeps this true. A flowchart ending can
                // therefore outlast the closed popup, and the reverse.
                return _isEndingPopupInProgress || _isFlowchartEndingInProgress;
            }
        }

        public override string EventId
        {
            get { return _eventId; }
        }

        public override InteractiveObjectsNames InteractiveObjectsName
        {
            get { return _interactiveObjectsName; }
        }

        public override StoryChainType StoryChainType
        {
            // Falls back to the enum's default value when no chain type was found.
            get { return ChainType.GetValueOrDefault(); }
        }

        private void HandleRestingStateChanged(object sender, EventArgsGeneric<bool> e)
        {
            // Only a change to resting (true) clears the flag, and only while a flowchart ending
            // is pending. Other resting changes are ignored.
            if (e.SomeObject && _isFlowchartEndingInProgress)
            {
                UnityEngine.Debug.LogError("Flowchart ending finished");
                _isFlowchartEndingInProgress = false;
            }
        }

        protected virtual string CurrentProgressKey
        {
            get
            {
                return EventId + "_current_progress";
            }
        }

        public virtual StoryChainType? ChainType
        {
            get
            {
                return _storyChainType;
            }
        }
        
        /// <summary>
        /// Builds the first-run scenario. It queues the restoration start window at Level5 priority
        /// once the HUD is the top window, the flowchart is idle, no tutorial is running and no
        /// level is loading. Then it sets the started flowchart variable. For type Restoration and
        /// subtype S, the analytics type is "RESTORATION_S_WINDOW".
        /// </summary>
        private void CreateTutorial()
        {
            var analyticsType = string.Format("{0}_{1}_window", CelebrationType, CelebrationSubType).ToUpper();
            var showPopup = _poolManager.Create<ConditionalScenarioCommand>(
                new FuncOneTimeCondition(() => true),
                _poolManager.Create<MultiplePopupCondition>(
                    new List<IScenarioCondition>
                    {
                        _poolManager.Create<TopWindowCondition>(LogicAtomWindow.HUD),
                        _poolManager.Create<NoActionsInFlowchartCondition>(),
                        _poolManager.Create<NoTutorialsCondition>(),
                        _poolManager.Create<NoLoadingLevelCondition>()
                    }),
                _poolManager.Create<ShowPopupInQueueScenarioCommand>(LogicAtomWindow.POSEIDON_RESTORATION_WINDOW, UIQueuePriority.Level5, new Dictionary<TypeOfParam, object>
                {
                    {TypeOfParam.AnalyticsType, analyticsType}
                }));
            // Listed after the popup command, so the started variable is set only after the show
            // step has run.
            IScenarioCommand setFirstWindowWasShownVariable = _poolManager.Create<SetFlowchartVariableScenarioCommand>(IsStartedFlowchartVariableName, true);
            Tutorial = _poolManager.Create<Scenario>(TutorialKey, new List<IScenarioCommand>()
            {
                showPopup, setFirstWindowWasShownVariable
            });
        }

        public override string CelebrationNameKey
        {
            get
            {
                return EventId + "_started_popup_header_label";
            }
        }

        public override string CelebrationMainImageName
        {
            get
            {
                return _restorationCelebrationConfig.GetNewSpriteNameByID(EventId);
            }
        }

        /// <summary>
        /// Clears the popup flag and zeroes the flowchart level count before the base restart. If a
        /// chain exists, it also soft-stops it at the intro block. The flowchart-ending flag is
        /// left for HandleRestingStateChanged.
        /// </summary>
        public override void Restart()
        {
            UnityEngine.Debug.LogError("Celebration restarted.");

            _isEndingPopupInProgress = false;
            _flowchart.SetIntVariable(LevelsCompletedFlowchartVariableName, 0);
            if (ChainType.HasValue)
            {
                _flowchart.SoftStopStoryChain(ChainType.Value, IntroBlockName);
            }

            base.Restart();
        }

        protected virtual string TutorialKey
        {
            get
            {
                return EventId + "_tutorial";
            }
        }

        public override string IsStartedFlowchartVariableName
        {
            get
            {
                return EventId + "_start_event";
            }
        }

        public override bool HasResourcesInHUD
        {
            get
            {
                return true;
            }
        }

        protected override string EndingEventBlockName
        {
            get
            {
                return EventId + "_end";
            }
        }

        protected virtual string IntroBlockName
        {
            get
            {
                return EventId + "_intro";
            }
        }

        /// <summary>
        /// Adds one rule to the base check: the event cannot start while a match-3 level is being
        /// played.
        /// </summary>
        protected override bool CanStartEventInner(bool tryToRestartEvent)
        {
            return base.CanStartEventInner(tryToRestartEvent) && !_m3LevelInProgress;
        }

        /// <summary>
        /// Counts as having goods on sale until the counter reaches its target.
        /// </summary>
        protected override bool IsAnyGoodsOnSale()
        {
            return !_restorationCounter.IsTargetReached;
        }

        protected override bool IsAnyPossiblePurchases()
        {
            return false;
        }

        /// <summary>
        /// Each counted level win counts as one bought item for the base class.
        /// </summary>
        protected override int GetBoughtItemsCount()
        {
            return _restorationCounter.CurrentProgress;
        }

        /// <summary>
        /// These subscriptions pair with the unsubscribes in EnterStopInternal, so wins count only
        /// between start and stop.
        /// </summary>
        protected override void StartEventInternal()
        {
            base.StartEventInternal();
            _levelManager.AfterMetaGameWon += DoWhenAfterM3GameWon;
            _restorationCounter.Changed += DoWhenCounterChanged;
        }

        /// <summary>
        /// Queues the levels popup at Level1 priority. Unlike the start and end windows, its
        /// conditions do not wait for level loading to finish. After that, it writes the new count
        /// carried by the event into the flowchart.
        /// </summary>
        private void DoWhenCounterChanged(object sender, EventArgsGeneric<int> e)
        {
            _uiQueue.AddPopupToQueue(LogicAtomWindow.NEW_LOGIC_ATOM_RESTORE_WINDOW_LEVELS,
                new Dictionary<TypeOfParam, object>(),
                _poolManager.Create<MultiplePopupCondition>(new List<IScenarioCondition>
                {
                    _poolManager.Create<TopWindowCondition>(LogicAtomWindow.HUD),
                    _poolManager.Create<NoActionsInFlowchartCondition>(),
                    _poolManager.Create<NoTutorialsCondition>()
                }),
                UIQueuePriority.Level1, true).Show();

            _flowchart.SetIntVariable(LevelsCompletedFlowchartVariableName, e.SomeObject);
        }

        protected virtual string LevelsCompletedFlowchartVariableName
        {
            get
            {
                return EventId + "_levels_completed";
            }
        }

        private void DoWhenM3GameStarted(object sender, EventArgs e)
        {
            _m3LevelInProgress = true;
        }

        private void DoWhenM3GameFinished(object sender, EventArgs e)
        {
            _m3LevelInProgress = false;
        }
        
        /// <summary>
        /// The game result in e is not read. Any AfterMetaGameWon counts if the chain filter
        /// accepts the chain type, which falls back to the enum default when there is none.
        /// </summary>
        private void DoWhenAfterM3GameWon(object sender, EventArgsGeneric<GameResultType> e)
        {           
            if (_chainsFilterAggregator.IsFit(ChainType.GetValueOrDefault()))
                IncreaseCounterInternal();
        }

        /// <summary>
        /// The counter is increased first, so CheckRewards and AddRewardsSilently both see the new
        /// progress.
        /// </summary>
        private void IncreaseCounterInternal()
        {
            _restorationCounter.Increase();
            CheckRewards();
            AddRewardsSilently();
        }
        
        protected override void EnterStopInternal(bool force = false)
        {
            if(!force)
            {
                // The popup flag, and the flowchart flag when a story chain exists, are raised before
                // anything is queued, so IsEndingInProgress is true
                // from this point. A forced stop skips the ending scene and the popup and leaves
                // both flags untouched.
                _isEndingPopupInProgress = true;
                // Without a story chain there is no flowchart ending to wait for, so this flag
                // stays false.
                _isFlowchartEndingInProgress = ChainType.HasValue;
                if (ChainType.HasValue)
                    _flowchart.SoftStopStoryChain(ChainType.Value, EndingEventBlockName);
                // For type Restoration and subtype S, this gives "RESTORATION_S_FINISHED_WINDOW".
                var analyticsType = string.Format("{0}_{1}_finished_window", CelebrationType, CelebrationSubType).ToUpper();
                // The Action parameter tells the ending popup whether the level target was
                // reached. The Celebration parameter passes this instance to it.
                var window = _uiQueue.AddPopupToQueue(LogicAtomWindow.POSEIDON_RESTORATION_END,                    
                    new Dictionary<TypeOfParam, object>()
                    {
                        {TypeOfParam.Action, _restorationCounter.IsTargetReached},
                        {TypeOfParam.Celebration, this },
                        {TypeOfParam.AnalyticsType, analyticsType}
                    },
                    _poolManager.Create<MultiplePopupCondition>(new List<IScenarioCondition>
                    {
                        _poolManager.Create<TopWindowCondition>(LogicAtomWindow.HUD),
                        _poolManager.Create<NoActionsInFlowchartCondition>(),
                        _poolManager.Create<NoTutorialsCondition>(),
                        _poolManager.Create<NoLoadingLevelCondition>()
                    }),
                    UIQueuePriority.Level5, true);
                // Subscribed before Show, so the close handler is attached before the window can
                // open and close.
                window.Closed += HandleWindowClosed;
                window.Show();
            }

            // The unsubscribes run on both forced and normal stops, and before the base stop.
            _levelManager.AfterMetaGameWon -= DoWhenAfterM3GameWon;
            _restorationCounter.Changed -= DoWhenCounterChanged;
            base.EnterStopInternal(force);
        }

        private void HandleWindowClosed(object sender, EventArgs e)
        {
            ((ShowWindowInfo)sender).Closed -= HandleWindowClosed;
            _isEndingPopupInProgress = false;
            UnityEngine.Debug.LogError("Ending Popup Showed.");
        }

        protected override void ApplyParams(Dictionary<string, object> json)
        {
            base.ApplyParams(json);
            // A missing "levels_count" entry gives a target of 0.
            int levelsCount = Common.ParseUtils.Parse("levels_count", json, 0);
            _restorationCounter.SetTarget(levelsCount);
        }

        protected override void HandleOverwriteGameState(object sender, EventArgsGeneric<bool> e)
        {
            base.HandleOverwriteGameState(sender, e);
            // The in-level flag is cleared only when the event argument is true. Both ending flags
            // are cleared on every overwrite, because a pending popup or flowchart ending would
            // otherwise keep IsEndingInProgress true.
            if (e.SomeObject)
            {
                _m3LevelInProgress = false;
            }
            _isFlowchartEndingInProgress = false;
            _isEndingPopupInProgress = false;
        }

        public IRestorationCounter Counter
        {
            get
            {
                return _restorationCounter;
            }
        }

        /// <summary>
        /// A public way to add progress. Unlike a level win, it skips the chain-filter check but
        /// still grants rewards.
        /// </summary>
        public void IncreaseCounter()
        {
            IncreaseCounterInternal();
        }
    }
}
