/*
 * Restart controller for the restoration celebration. A restart is requested only while the
 * celebration's counter is short of its target. Restarting resets that counter and resets actions
 * through the actions manager under the restoration-started key, and the base controller handles
 * the rest of the flow.
 */
using Common;
using Match3Museum;

namespace Assets.External.Match3.scripts._impl.CelebrationsManager
{
    public class RestorationRestartController : BaseRestartController
    {
        private readonly IInteractiveObjectManager _interactiveObjectManager;
        private readonly IActionsManager _actionsManager;
        private readonly IObjectivesManager _objectivesManager;
        private readonly IProgressConfig _progressConfig;
        private readonly IPlayerWallet _playerWallet;
        private readonly ICompletedCommandsStorage _completedCommandsStorage;
        private readonly IPlayerProgress _playerProgress;
        private readonly IRestorationCelebration _restorationCelebration;

        public RestorationRestartController(
            IRestorationCelebration celebration, 
            ISaveManager saveManager, 
            IGameInitializator gameInitializator, 
            IServerTimeLoader serverTimeLoader, 
            IInteractiveObjectManager interactiveObjectManager, 
            IActionsManager actionsManager, 
            IObjectivesManager objectivesManager, 
            IProgressConfig progressConfig, 
            IPlayerWallet playerWallet, 
            ICompletedCommandsStorage completedCommandsStorage, 
            ILocationMap locationMap, 
            ICelebrationsConfig celebrationsConfig, 
            ILoaderManager loaderManager, 
            IPoolManager poolManager,
            IPlayerProgress playerProgress,
            ILevelLosingStreakManager levelLosingStreakManager)
            : base(celebration, saveManager, gameInitializator, serverTimeLoader, locationMap, celebrationsConfig, loaderManager, poolManager, levelLosingStreakManager)
        {
            _interactiveObjectManager = interactiveObjectManager;
            _actionsManager = actionsManager;
            _objectivesManager = objectivesManager;
            _progressConfig = progressConfig;
            _playerWallet = playerWallet;
            _completedCommandsStorage = completedCommandsStorage;
            _playerProgress = playerProgress;
            _restorationCelebration = celebration;
        }

        protected override bool IsRestartNeededInternal
        {
            // Depends on the celebration's counter: once the target is reached no restart is
            // requested, so finished progress is kept, while an unfinished counter is reset on the
            // next restart.
            get { return !_restorationCelebration.Counter.IsTargetReached; }
        }

        protected override void RestartInternal()
        {
            // Resets the counter first, then calls ResetAllActionsWithCheck with
            // "is_poseidon_restoration_event_started" as its check key.
            _restorationCelebration.Counter.Reset();
            _actionsManager.ResetAllActionsWithCheck("is_poseidon_restoration_event_started");
        }
    }
}
