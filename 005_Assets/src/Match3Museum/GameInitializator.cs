using System;
using System.Collections.Generic;
using Assets.scripts.Common.States;
using Common;
using Zenject;

namespace Match3Museum
{
    /// <summary>
    /// Runs the boot list through the loader. Its load step reads the save (a new game when there
    /// is none) and raises the state events once every pending operation has finished.
    /// </summary>
    public class GameInitializator : IGameInitializator, ISyncState, IInitializable
    {
        private readonly IPoolManager _poolManager;
        private readonly ILoaderManager _loaderManager;
        private readonly ISaveManager _saveManager;
        private readonly IGameLoop _gameLoop;
        private PendingOperationsContainer _pendingOperations;
        private IDataRepository _repository;
        private Action _loadDone;

        public GameInitializator(IPoolManager poolManager, ILoaderManager loaderManager, ISaveManager saveManager, IGameLoop gameLoop)
        {
            _poolManager = poolManager;
            _loaderManager = loaderManager;
            _saveManager = saveManager;
            _gameLoop = gameLoop;
        }

        public event EventHandler<EventArgsGeneric<bool, IPendingOperationsContainer>> BeforeOverwriteGameState;
        public event EventHandler<EventArgsGeneric<IDataRepository>> UpdateGameStateFromRepositoryOrder0;
        public event EventHandler<EventArgsGeneric<IDataRepository>> UpdateGameStateFromRepositoryOrder1;
        public event EventHandler<EventArgsGeneric<IDataRepository>> UpdateGameStateFromRepository;
        public event EventHandler<EventArgsGeneric<Dictionary<string, object>>> UpdateGameState;
        public event EventHandler<EventArgsGeneric<bool>> AfterOverwriteGameState;
        public event EventHandler GameInitialized;
        public event EventHandler<EventArgsGeneric<bool>> SyncStateChanged;

        public bool IsUpdateInProgress { get; private set; }

        /// <summary>
        /// Reports the same flag as IsUpdateInProgress.
        /// </summary>
        public bool InProgress => IsUpdateInProgress;

        public void Initialize()
        {
            // The list is built lazily: each command is created as this loop reaches it, all
            // before the loader starts.
            foreach (var command in CreateBootCommands())
            {
                _loaderManager.AddCommand(command);
            }
            // Subscribing before StartLoader means a loader that finishes at once still raises
            // GameInitialized.
            _loaderManager.LoaderDone += HandleLoaderDone;
            _loaderManager.StartLoader(LoaderMode.Narrative);
        }

        /// <summary>
        /// The boot list, in the order the commands need.
        /// </summary>
        private IEnumerable<ICommand> CreateBootCommands()
        {
            yield return _poolManager.Create<PreInitGUICommand>();
            yield return _poolManager.Create<InitMaskUICommand>();
            yield return _poolManager.Create<InitUIManagerCommand>();
            yield return _poolManager.Create<InitGDPRCommand>();
            yield return _poolManager.Create<InitMatch3UICommand>();
            yield return _poolManager.Create<InitHudCommand>();
            yield return _poolManager.Create<LoadServerTimeCommand>();
            yield return _poolManager.Create<InitAppleReviewToolsCommand>();
            yield return _poolManager.Create<LoadCelebrationsConfigCommand>();
            yield return _poolManager.Create<InitGetSocialSdkCommand>();
            yield return _poolManager.Create<LoadPurchasesCommand>();
            yield return _poolManager.Create<PrepareAdsCommand>();
            // The loader moves past this step only when done is called, at the end of HandleTick
            // after every state event.
            yield return new CommandCallMethod("load_game_state", LoadGameState);
            yield return _poolManager.Create<CheckTimersCommand>();
            yield return _poolManager.Create<RestoreCelebrationsCommand>();
            yield return _poolManager.Create<RestartProgressCommand>();
            yield return _poolManager.Create<InitActionsManagerCommand>();
            yield return _poolManager.Create<InitMaxLevelUiRestriction>();
            yield return _poolManager.Create<UnlockContentCommand>();
            yield return _poolManager.Create<InitLeaderboardsCommand>();
            yield return _poolManager.Create<InitGalleryFlowCommand>();
            yield return _poolManager.Create<InitInteractivesCommand>();
            yield return _poolManager.Create<InitStoryTutorialCommand>();
            yield return _poolManager.Create<StartListenTutorialsCommand>();
            yield return _poolManager.Create<InitNarrativeVisualStateControllerCommand>();
            yield return _poolManager.Create<SwitchGameStateCommand>(GameStateTypes.Story);
            yield return _poolManager.Create<ShowNarrativeVisualCommand>();
            yield return _poolManager.Create<CheckInviteFriendsStateCommand>();
            yield return _poolManager.Create<LaunchFlowCommand>();
        }

        private void LoadGameState(Action done)
        {
            // The flag is set and SyncStateChanged raised before any handler runs, so all of them
            // see the update in progress.
            IsUpdateInProgress = true;
            Raise(SyncStateChanged, new EventArgsGeneric<bool>(true));
            _loadDone = done;
            // With no save a new empty repository is used, so every handler reads its defaults.
            _repository = _saveManager.Load() ?? new DataRepository();
            _pendingOperations = new PendingOperationsContainer();
            // Handlers may add operations to the container; the state events wait until all of
            // them have finished.
            Raise(BeforeOverwriteGameState, new EventArgsGeneric<bool, IPendingOperationsContainer>(false, _pendingOperations));
            _gameLoop.Tick += HandleTick;
            // Subscribe first, then check at once: when nothing is pending, HandleTick finishes
            // and unsubscribes in this call. The other order would leave it subscribed to run
            // again with no callback.
            HandleTick(this, EventArgs.Empty);
        }

        private void HandleTick(object sender, EventArgs e)
        {
            _pendingOperations.Check();
            if (_pendingOperations.IsInProgress)
            {
                return;
            }
            // Unsubscribed before anything is raised, so the state events fire once per load.
            _gameLoop.Tick -= HandleTick;

            var args = new EventArgsGeneric<IDataRepository>(_repository);
            // All three events share one args object; Order0 handlers run before Order1, and both
            // before the plain event.
            Raise(UpdateGameStateFromRepositoryOrder0, args);
            Raise(UpdateGameStateFromRepositoryOrder1, args);
            Raise(UpdateGameStateFromRepository, args);
            Raise(UpdateGameState, new EventArgsGeneric<Dictionary<string, object>>(_repository.GetRawDictionary()));
            // Cleared only after every update event and before AfterOverwriteGameState, so those
            // handlers see the update finished.
            IsUpdateInProgress = false;
            Raise(AfterOverwriteGameState, new EventArgsGeneric<bool>(false));
            Raise(SyncStateChanged, new EventArgsGeneric<bool>(false));

            // Taken and cleared before the call so it can never run twice.
            var loadDone = _loadDone;
            _loadDone = null;
            loadDone();
        }

        private void HandleLoaderDone(object sender, EventArgs e)
        {
            // One-shot: GameInitialized is raised once even if the loader finishes again.
            _loaderManager.LoaderDone -= HandleLoaderDone;
            Raise(GameInitialized, EventArgs.Empty);
        }

        private void Raise<T>(EventHandler<T> handler, T args)
        {
            // No subscribers is allowed; the handler was copied in as an argument, so an
            // unsubscribe during the call cannot null it.
            if (handler != null)
            {
                handler(this, args);
            }
        }

        private void Raise(EventHandler handler, EventArgs args)
        {
            if (handler != null)
            {
                handler(this, args);
            }
        }
    }
}
