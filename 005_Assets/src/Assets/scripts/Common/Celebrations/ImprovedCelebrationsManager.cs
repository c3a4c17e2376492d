/*
 * Builds a fixed set of celebrations, links their timers to analytics events and tracks which of
 * them are active. The set is four named celebrations plus one restoration celebration per listed
 * museum object. When the celebrations config loads, each item's params go into storage. Launch
 * checks, and restart checks where given, are built for every celebration whose params tag equals
 * an item's EventId. Condition changes, state changes, config loads and state restores only set a
 * dirty flag. The next state-independent tick, once RestoreCelebrationStates has run, walks the
 * inactive celebrations in priority order and moves eligible ones to Reset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using Common.Celebrations;
using Assets.scripts.Common.States;
using Match3Museum;
using Assets.External.Match3.scripts._api.Celebrations;
using CelebrationTypeInfo = Assets.External.Match3.scripts._impl.CelebrationsManager.CelebrationTypeInfo;

namespace Assets.scripts.Common.Celebrations
{
    public class ImprovedCelebrationsManager : IImprovedCelebrationsManager
    {
        /// <summary>
        /// One entry per celebration that has a matching config item; the whole list is rebuilt on
        /// every config load.
        /// </summary>
        private readonly List<CelebrationConditionData> _celebrationConditionDatas = new List<CelebrationConditionData>();
        private readonly List<IImprovedCelebration> _improvedCelebrations;
        /// <summary>
        /// Celebrations whose state is active, kept in sync by CheckActiveEvents; at most one entry
        /// per CelebrationTypeInfo through that path.
        /// </summary>
        private List<IImprovedCelebration> _activeImprovedCelebrations = new List<IImprovedCelebration>();
        private readonly ICelebrationsConfig _celebrationsConfig;
        private readonly IPoolManager _poolManager;
        private readonly IGameLoop _gameLoop;
        private readonly ICelebrationTagManager _celebrationTagManager;
        private readonly IParamsStorage _paramsStorage;
        private readonly IComplexTimersStorage _timersStorage;
        private readonly IGameInitializator _gameInitializator;

        /// <summary>
        /// Dirty flag set by event handlers and consumed by the next state-independent tick, so a
        /// burst of changes leads to a single evaluation pass.
        /// </summary>
        private bool _checkConditionsFlag;
        /// <summary>
        /// False until RestoreCelebrationStates runs, and cleared again before the game state is
        /// overwritten, so ticks never launch celebrations from unrestored state.
        /// </summary>
        private bool _isInitialized;

        public event EventHandler<EventArgsGeneric<CelebrationTypeInfo>>
            AnalyticsCelebrationStarted;

        public event EventHandler
            <EventArgsGeneric<CelebrationTypeInfo, ComplexTimerCompletionReasons, float>>
            AnalyticsCelebrationStopped;

        public event EventHandler ConfigReceived;
        public event EventHandler<EventArgsGeneric<List<IImprovedCelebration>>> ActiveCelebrationsChanged;

        public bool IsConfigReceived { get; private set; }
        public List<IImprovedCelebration> Celebrations => _improvedCelebrations;

        public List<IImprovedCelebration> ActiveCelebrations => _activeImprovedCelebrations;

        /// <summary>
        /// The constructor creates one ImprovedRestorationCelebration for each entry here, passing
        /// the object name to the pool manager.
        /// </summary>
        public static InteractiveObjectsNames[] PossibleRestorationEvents = new InteractiveObjectsNames[]
        {
            InteractiveObjectsNames.museum_lobby_thinker,
            InteractiveObjectsNames.museum_egypt_mural,
            InteractiveObjectsNames.museum_egypt_cat,
            InteractiveObjectsNames.museum_egypt_nefertiti,
            InteractiveObjectsNames.museum_egypt_anubis,
            InteractiveObjectsNames.museum_egypt_sarcophagus,
            InteractiveObjectsNames.museum_egypt_sphinx,
            InteractiveObjectsNames.museum_egypt_vessels,
            InteractiveObjectsNames.museum_lobby_couch
        };

        public ImprovedCelebrationsManager(
            IPoolManager poolManager,
            ICelebrationsConfig celebrationsConfig,
            IGameLoop gameLoop,
            ICelebrationTagManager celebrationTagManager,
            IParamsStorage paramsStorage,
            IComplexTimersStorage timersStorage,
            IGameInitializator gameInitializator)
        {
            _poolManager = poolManager;
            _celebrationsConfig = celebrationsConfig;
            _gameLoop = gameLoop;
            _celebrationTagManager = celebrationTagManager;
            _paramsStorage = paramsStorage;
            _timersStorage = timersStorage;
            _gameInitializator = gameInitializator;

            // Overwriting the game state stops condition checks until states are restored again.
            _gameInitializator.BeforeOverwriteGameState += HandleBeforeOverwriteGameState;

            _gameLoop.TickStateIndependent += HandleTickStateIndependent;

            _celebrationsConfig.Loaded += HandleCelebrationsConfigLoaded;

            //initialize here to avoid bugs with not fully initialized classes in constructor
            _improvedCelebrations = new List<IImprovedCelebration>
            {
                poolManager.Create<JurassicHallCelebration>(),
                poolManager.Create<ImprovedValentineCelebration>(),
                poolManager.Create<ImprovedHalloweenCelebration>(),
                poolManager.Create<ImprovedValentine2019Celebration>()
            };

            foreach(var interactiveObjectName in PossibleRestorationEvents)
            {
                _improvedCelebrations.Add(poolManager.Create<ImprovedRestorationCelebration>(interactiveObjectName));
            }

            foreach (var improvedCelebration in _improvedCelebrations)
            {
                improvedCelebration.Initialize();
                var timer = GetCelebrationTimer(improvedCelebration);
                // Each lambda below captures this per-iteration local, so every timer reports its
                // own celebration's type info.
                var celebration = improvedCelebration;
                timer.Started += (s, a) =>
                    OnAnalyticsCelebrationStarted(
                        new EventArgsGeneric<CelebrationTypeInfo>(
                            celebration.CelebrationTypeInfo));
                // CompletionReason and TimeLeft are read when Stopped fires, not when the handler
                // is attached.
                timer.Stopped += (s, a) => OnAnalyticsCelebrationStopped(
                    new EventArgsGeneric<CelebrationTypeInfo, ComplexTimerCompletionReasons,
                        float>(celebration.CelebrationTypeInfo, timer.CompletionReason, timer.TimeLeft));
                improvedCelebration.StateChanged += HandleCelebrationStateChanged;
            }
        }

        private void HandleBeforeOverwriteGameState(object sender, EventArgsGeneric<bool, IPendingOperationsContainer> e)
        {
            _isInitialized = false;
        }

        private void HandleCelebrationStateChanged(object sender, EventArgsGeneric<CelebrationStates> e)
        {
            // Any state change may free or occupy a slot, so conditions are re-evaluated on the
            // next tick as well as the active list updated now.
            _checkConditionsFlag = true;
            CheckActiveEvents(sender as IImprovedCelebration);
        }

        private void CheckActiveEvents(IImprovedCelebration celebration)
        {
            if (celebration.CurrentState.IsActive())
            {
                // Membership is compared by CelebrationTypeInfo rather than by reference, so a
                // type that is already listed is not added twice and the event is not raised.
                if (_activeImprovedCelebrations.All(t => t.CelebrationTypeInfo != celebration.CelebrationTypeInfo))
                {
                    _activeImprovedCelebrations.Add(celebration);
                    OnActiveCelebrationsChanged(new EventArgsGeneric<List<IImprovedCelebration>>(
                        _activeImprovedCelebrations));
                }
            }
            else
            {
                if (_activeImprovedCelebrations.Any(t => t.CelebrationTypeInfo == celebration.CelebrationTypeInfo))
                {
                    // Removal is by reference, while the presence check above compares type info.
                    _activeImprovedCelebrations.Remove(celebration);
                    OnActiveCelebrationsChanged(new EventArgsGeneric<List<IImprovedCelebration>>(
                        _activeImprovedCelebrations));
                }
            }
        }

        private void HandleTickStateIndependent(object sender, EventArgs e)
        {
            if (_checkConditionsFlag && _isInitialized)
            {
                _checkConditionsFlag = false;
                // The outer key puts never-started celebrations (priority 2) ahead of
                // already-started ones (priority 1); only within the same group does the params
                // priority decide. For example, a never-started celebration with launch_priority 5
                // is tried before a started one with restart_priority 10.
                foreach (var celebrationConditionData in _celebrationConditionDatas
                    .OrderByDescending(c => GetPriority(c.Celebration))
                    .ThenByDescending(c => GetInternalPriority(c.Celebration)))
                {
                    if (celebrationConditionData.Celebration.CurrentState.IsActive())
                    {
                        continue;
                    }

                    // A celebration whose timer was already stopped needs both its launch checks
                    // and a restart condition to pass; without restart checks in the config it is
                    // never relaunched here.
                    if (GetCelebrationTimer(celebrationConditionData.Celebration).WasAlreadyStoppedBefore)
                    {
                        if (celebrationConditionData.LaunchCondition.IsPassed &&
                            celebrationConditionData.RestartCondition != null &&
                            celebrationConditionData.RestartCondition.IsPassed)
                        {
                            TryToStartCelebrationInternal(celebrationConditionData.Celebration);
                        }
                    }
                    else
                    {
                        if (celebrationConditionData.LaunchCondition.IsPassed)
                        {
                            TryToStartCelebrationInternal(celebrationConditionData.Celebration);
                        }
                    }
                }
            }
        }

        private void HandleCelebrationsConfigLoaded(object sender, EventArgs e)
        {
            // Old check storages are detached before the list is cleared, so discarded conditions
            // stop raising PassedStateChanged.
            foreach (var celebrationConditionData in _celebrationConditionDatas)
            {
                celebrationConditionData.LaunchCondition.Unsubscribe();
                celebrationConditionData.LaunchCondition.PassedStateChanged -= HandlePassedStateChanged;
                if (celebrationConditionData.RestartCondition != null)
                {
                    celebrationConditionData.RestartCondition.Unsubscribe();
                    celebrationConditionData.RestartCondition.PassedStateChanged -= HandlePassedStateChanged;
                }
            }

            _celebrationConditionDatas.Clear();

            foreach (var celebrationConfigItem in _celebrationsConfig.Items)
            {
                // Params are stored for every config item, including items that match no
                // celebration.
                _paramsStorage.UpdateParamsFromServer(new Tag(celebrationConfigItem.EventId),
                    DataRepositoryUtils.ToRepository(celebrationConfigItem.Params));
            }

            foreach (var improvedCelebration in _improvedCelebrations)
            {
                // A celebration is matched to the first item whose EventId equals its params tag
                // cast to string; celebrations with no match get no conditions and are never
                // launched by the tick.
                var data = _celebrationsConfig.Items.FirstOrDefault(i =>
                    i.EventId == (string) _celebrationTagManager.GetTag(improvedCelebration.CelebrationTypeInfo,
                        Match3.TagNames.Params));

                if (data != null)
                {
                    var condition = new CelebrationConditionData()
                    {
                        Celebration = improvedCelebration,
                        LaunchCondition =
                            _poolManager.Create<BaseChecksStorage>(data.EventId, data.CheckData),
                    };
                    // A restart condition is created only for non-empty restart check data, and
                    // its storage id is the EventId prefixed with "restart_".
                    if (data.RestartCheckData != null && data.RestartCheckData.Count > 0)
                    {
                        condition.RestartCondition =
                            _poolManager.Create<BaseChecksStorage>("restart_" + data.EventId, data.RestartCheckData);
                    }

                    _celebrationConditionDatas.Add(condition);
                }
            }

            // Handlers are attached and checks subscribed only after every condition has been
            // built.
            foreach (var celebrationConditionData in _celebrationConditionDatas)
            {
                celebrationConditionData.LaunchCondition.PassedStateChanged += HandlePassedStateChanged;
                celebrationConditionData.LaunchCondition.Subscribe();
                if (celebrationConditionData.RestartCondition != null)
                {
                    celebrationConditionData.RestartCondition.PassedStateChanged += HandlePassedStateChanged;
                    celebrationConditionData.RestartCondition.Subscribe();
                }
            }

            // Evaluation is forced on the next tick because the conditions were just replaced.
            _checkConditionsFlag = true;
            OnConfigReceived();
            // The flag is set after ConfigReceived is raised, so handlers of that event still read
            // IsConfigReceived as false on the first load.
            IsConfigReceived = true;
        }

        /// <summary>
        /// Reads restart_priority only when the timer was already stopped and the key exists;
        /// otherwise it reads launch_priority if present; otherwise it returns 0. A stopped
        /// celebration that has only launch_priority 3 therefore gets 3.
        /// </summary>
        private int GetInternalPriority(IImprovedCelebration celebration)
        {
            var launchPriorityTag = "launch_priority";
            var restartPriorityTag = "restart_priority";
            var stopped = GetCelebrationTimer(celebration).WasAlreadyStoppedBefore;
            var celebrationTag = _celebrationTagManager.GetTag(celebration.CelebrationTypeInfo, Match3.TagNames.Params);
            if (stopped && _paramsStorage.HasParams(celebrationTag) &&
                _paramsStorage.GetParams(celebrationTag).HasKey(restartPriorityTag))
            {
                return _paramsStorage.GetParams(celebrationTag).Get(restartPriorityTag, 0);
            }
            
            if (_paramsStorage.HasParams(celebrationTag) &&
                _paramsStorage.GetParams(celebrationTag).HasKey(launchPriorityTag))
            {
                return _paramsStorage.GetParams(celebrationTag).Get(launchPriorityTag, 0);
            }

            return 0;
        }

        public IComplexTimer GetCelebrationTimer(IImprovedCelebration celebration)
        {
            // Timers are looked up through the celebration's Timer tag, so celebrations that share
            // a tag would share a timer.
            return _timersStorage.GetTimer(_celebrationTagManager.GetTag(celebration.CelebrationTypeInfo,
                Match3.TagNames.Timer));
        }

        /// <summary>
        /// Returns 2 for a celebration whose timer has never started and 1 otherwise, which is the
        /// primary sort key in the tick.
        /// </summary>
        private int GetPriority(IImprovedCelebration celebration)
        {
            var timer = GetCelebrationTimer(celebration);

            if (!timer.WasAlreadyStartedBefore)
            {
                return 2;
            }

            return 1;
        }

        private void HandlePassedStateChanged(object sender, EventArgs e)
        {
            // Checks are only flagged here; the launch itself waits for the next tick.
            _checkConditionsFlag = true;
        }

        /// <summary>
        /// Skips all config conditions and the initialized flag; an unmatched type or subtype does
        /// nothing, because the start helper ignores null.
        /// </summary>
        public void ForceActivate(CelebrationType type, string subType)
        {
            TryToStartCelebrationInternal(
                _improvedCelebrations.FirstOrDefault(c => c.Type == type && c.SubType == subType));
        }

        public void ForceStop(CelebrationType type, string subType)
        {
            TryToStopCelebrationInternal(
                _improvedCelebrations.FirstOrDefault(c => c.Type == type && c.SubType == subType));
        }

        /// <summary>
        /// Must run after saved states are available; it enables the tick evaluation and asks for
        /// an immediate check.
        /// </summary>
        public void RestoreCelebrationStates()
        {
            foreach (var improvedCelebration in _improvedCelebrations)
            {
                improvedCelebration.RestoreSavedState();
            }

            _isInitialized = true;
            _checkConditionsFlag = true;
        }

        private T Get<T>(List<IImprovedCelebration> celebrations, CelebrationType celebrationType,
            string optionalSubType = null) where T : IImprovedCelebration
        {
            // A null or empty subtype matches any subtype, and the first celebration of the type
            // is taken.
            var celebration = celebrations.FirstOrDefault(c =>
                c.Type == celebrationType && (string.IsNullOrEmpty(optionalSubType) || c.SubType == optionalSubType));

            // If the found celebration is not a T, default(T) is returned just as when nothing
            // matches.
            if (celebration is T customCelebration)
            {
                return customCelebration;
            }

            return default(T);
        }

        public T GetCelebration<T>(CelebrationType celebrationType, string optionalSubType = null)
            where T : IImprovedCelebration
        {
            return Get<T>(Celebrations, celebrationType, optionalSubType);
        }

        private void TryToStartCelebrationInternal(IImprovedCelebration celebration)
        {
            // Starting means moving an inactive celebration into the Reset state.
            if (celebration != null && !celebration.CurrentState.IsActive())
            {
                celebration.SetState(CelebrationStates.Reset);
            }
        }

        private void TryToStopCelebrationInternal(IImprovedCelebration celebration)
        {
            // Only states for which IsActiveForPlayer holds are moved to Ending; this is a
            // different test from the IsActive check used when starting.
            if (celebration != null && celebration.CurrentState.IsActiveForPlayer())
            {
                celebration.SetState(CelebrationStates.Ending);
            }
        }

        private void OnConfigReceived()
        {
            ConfigReceived?.Invoke(this, EventArgs.Empty);
        }


        private void OnAnalyticsCelebrationStarted(
            EventArgsGeneric<CelebrationTypeInfo> e)
        {
            AnalyticsCelebrationStarted?.Invoke(this, e);
        }

        private void OnAnalyticsCelebrationStopped(
            EventArgsGeneric<CelebrationTypeInfo, ComplexTimerCompletionReasons, float> e)
        {
            AnalyticsCelebrationStopped?.Invoke(this, e);
        }

        private void OnActiveCelebrationsChanged(EventArgsGeneric<List<IImprovedCelebration>> e)
        {
            ActiveCelebrationsChanged?.Invoke(this, e);
        }
    }
}
