/*
 * Keeps a celebration's state in a state manager that a subclass builds, and ties that state to
 * saving and to game-state overwrites. The constructor registers the celebration's tags and timer.
 * Initialize must run before CurrentState, SetState, RestoreSavedState, IsInProgress or Dispose,
 * because _statesManager stays null until then. Each state change is wrapped in a save
 * transaction: it is saved unless a restore is running, and then re-raised as StateChanged. While
 * the game state is overwritten, an active celebration is pushed to Dispose and reported as a
 * pending operation. The state read from the repository is kept until RestoreSavedState applies
 * it.
 */
using System;
using System.Linq;
using Assets.scripts.Common;
using Assets.scripts.Common.States;
using Common;
using Match3;
using Match3Museum;
using Assets.External.Match3.scripts._impl.CelebrationsManager;

namespace Assets.External.Match3.scripts._api.Celebrations
{
    public abstract class BaseImprovedCelebration : IImprovedCelebration, ITransactionHolder, IPendingOperation
    {
        private readonly IPoolManager _poolManager;
        private readonly ISaveManager _saveManager;
        private readonly IGameInitializator _gameInitializator;
        private readonly IComplexTimersStorage _complexTimersStorage;
        private readonly ICelebrationTagManager _celebrationTagManager;
        private IStatesManager<CelebrationStates> _statesManager;

        /// <summary>
        /// Most tags carry the raw eventId. ParamsRestart gets a suffix, so an event id of "spring"
        /// gives "spring_restart". The Timer tag is also registered with the timers storage.
        /// </summary>
        public BaseImprovedCelebration(CelebrationType type, string subType, IPoolManager poolManager, string eventId, ISaveManager saveManager, IGameInitializator gameInitializator, IComplexTimersStorage complexTimersStorage, ICelebrationTagManager celebrationTagManager, IResourcesConfig resourcesConfig)
        {
            Type = type;
            SubType = subType;
            CelebrationTypeInfo = new CelebrationTypeInfo(type, subType);
            _poolManager = poolManager;
            EventId = eventId;
            _saveManager = saveManager;
            _gameInitializator = gameInitializator;
            _complexTimersStorage = complexTimersStorage;
            _celebrationTagManager = celebrationTagManager;

            _celebrationTagManager.AddTag(CelebrationTypeInfo, TagNames.EventId, new Tag(eventId));
            _celebrationTagManager.AddTag(CelebrationTypeInfo, TagNames.Params, new Tag(eventId));
            _celebrationTagManager.AddTag(CelebrationTypeInfo, TagNames.ParamsRestart, new Tag(eventId + "_restart"));
            var timerTag = new Tag(eventId);
            _celebrationTagManager.AddTag(CelebrationTypeInfo, TagNames.Timer, timerTag);
            _celebrationTagManager.AddTag(CelebrationTypeInfo, TagNames.Guid, new Tag(eventId));
            _complexTimersStorage.RegisterTimer(timerTag);

            // The bundle is the first resource item with a ByEvent rule that lists this
            // celebration type's name as a parameter. If no item matches, the BundleName tag holds
            // an empty string.
            var resourceItem = resourcesConfig.AllItems.FirstOrDefault(i => i.Rules.Any(r => r.LoadResourceRuleType == LoadResourceRuleTypes.ByEvent && r.Parameters.Any(p => CelebrationTypeInfo.CelebrationType.ToString() == p)));
            var bundleName = resourceItem != null ? resourceItem.Key : string.Empty;
            _celebrationTagManager.AddTag(CelebrationTypeInfo, TagNames.BundleName, new Tag(bundleName));
            _celebrationTagManager.AddTag(CelebrationTypeInfo, TagNames.CurrencyBinding, new Tag(CelebrationTypeInfo.FullName));

            // This Context is a separate instance. The save and restore handlers persist
            // _statesManager.Context, not this one.
            Context = new Context();
        }

        public IContext Context { get; private set; }

        #region Implementation of IImprovedCelebration

        public CelebrationTypeInfo CelebrationTypeInfo { get; set; }

        public CelebrationType Type { get; private set; }

        public string SubType { get; private set; }

        public string EventId { get; private set; }

        public event EventHandler<EventArgsGeneric<CelebrationStates>> StateChanged;

        public CelebrationStates CurrentState => _statesManager.CurrentState;

        public void SetState(CelebrationStates state)
        {
            _statesManager.SetState(state);
        }

        /// <summary>
        /// Null until HandleUpdateGameState has read a saved state from the repository.
        /// </summary>
        private CelebrationStates? _lastRestoredState;

        /// <summary>
        /// Until a repository update has arrived, this does nothing. Otherwise it goes through
        /// SetState, so the transaction and save handlers run as for any change.
        /// </summary>
        public void RestoreSavedState()
        {
            if (!_lastRestoredState.HasValue) return;

            _statesManager.SetState(_lastRestoredState.Value);
        }

        /// <summary>
        /// CreateStateManager is called here, not in the constructor, so it runs after subclass
        /// constructors have finished.
        /// </summary>
        public void Initialize()
        {
            _statesManager = CreateStateManager();
            _statesManager.BeforeStateChanged += HandleBeforeStateChanged;
            _statesManager.StateChanged += HandleStateChanged;

            _saveManager.BeforeSavingToRepository += HandleBeforeSaving;
            _gameInitializator.BeforeOverwriteGameState += HandleBeforeOverwrite;
            _gameInitializator.AfterOverwriteGameState += HandleAfterOverwrite;
            _gameInitializator.UpdateGameStateFromRepository += HandleUpdateGameState;
        }

        /// <summary>
        /// True from BeforeOverwriteGameState until AfterOverwriteGameState. While set,
        /// HandleStateChanged skips saving.
        /// </summary>
        private bool _restoreInProgress;
        private void HandleUpdateGameState(object sender, EventArgsGeneric<IDataRepository> e)
        {
            // For EventId "spring" the key is "spring_celebration_state". A missing current_state
            // falls back to Inactive. The saved context is loaded straight into the state
            // manager's context.
            var stateRepository = e.SomeObject.GetNestedRepository(EventId + "_celebration_state");
            _lastRestoredState = stateRepository.GetEnum("current_state", CelebrationStates.Inactive);
            _statesManager.Context.DeSerialize(stateRepository.GetNestedRepository("context"));
        }

        private void HandleBeforeSaving(object sender, EventArgsGeneric<IDataRepository> e)
        {
            // Uses the same key and layout that HandleUpdateGameState reads. The cast throws
            // InvalidCastException if the state manager's context does not implement
            // ISerializableToRepository.
            var stateRepository = new DataRepository();
            stateRepository.PutEnumAsInt("current_state", _statesManager.CurrentState);
            stateRepository.Put("context", (ISerializableToRepository)_statesManager.Context);
            e.SomeObject.Put(EventId + "_celebration_state", stateRepository);
        }

        private void HandleAfterOverwrite(object sender, EventArgsGeneric<bool> e)
        {
            _restoreInProgress = false;
        }

        /// <summary>
        /// The flag is set before the Dispose transition, so that transition is not saved. The
        /// celebration then adds itself to the pending container, which can poll IsInProgress.
        /// </summary>
        private void HandleBeforeOverwrite(object sender, EventArgsGeneric<bool, IPendingOperationsContainer> e)
        {
            _restoreInProgress = true;

            if (_statesManager.CurrentState != CelebrationStates.Inactive)
            {
                _statesManager.SetState(CelebrationStates.Dispose);
            }

            e.SomeSecondObject.Add(this);
        }

        /// <summary>
        /// Only detaches handlers and leaves the current state unchanged. It needs Initialize to
        /// have run first.
        /// </summary>
        public void Dispose()
        {
            _saveManager.BeforeSavingToRepository -= HandleBeforeSaving;
            _gameInitializator.BeforeOverwriteGameState -= HandleBeforeOverwrite;
            _gameInitializator.AfterOverwriteGameState -= HandleAfterOverwrite;
            _gameInitializator.UpdateGameStateFromRepository -= HandleUpdateGameState;
            _statesManager.BeforeStateChanged -= HandleBeforeStateChanged;
            _statesManager.StateChanged -= HandleStateChanged;
        }

        #endregion

        /// <summary>
        /// Opens the transaction that HandleStateChanged closes, so every state change is bracketed
        /// by one start and one stop.
        /// </summary>
        private void HandleBeforeStateChanged(object sender, EventArgsGeneric<CelebrationStates> e)
        {
            _saveManager.StartTransaction(this);
        }

        /// <summary>
        /// The save happens inside the still-open transaction. The event is then raised again with
        /// this celebration as sender instead of the state manager.
        /// </summary>
        private void HandleStateChanged(object sender, EventArgsGeneric<CelebrationStates> e)
        {
            if (!_restoreInProgress)
            {
                _saveManager.Save(false, false);
            }
            _saveManager.StopTransaction(this);
            OnStateChanged(new EventArgsGeneric<CelebrationStates>(e.SomeObject));
        }

        protected virtual void OnStateChanged(EventArgsGeneric<CelebrationStates> e)
        {
            var handler = StateChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        #region Implementation of IPendingOperation

        /// <summary>
        /// Reports whether the current state counts as active. During an overwrite the pending
        /// container can use it to wait for the Dispose transition.
        /// </summary>
        public bool IsInProgress => _statesManager.CurrentState.IsActive();

        #endregion

        protected abstract IStatesManager<CelebrationStates> CreateStateManager();
    }
}
