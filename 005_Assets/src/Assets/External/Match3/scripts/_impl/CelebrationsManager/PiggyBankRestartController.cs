/*
 * Restart controller for the piggy-bank celebration. It always asks for a restart, and its only
 * restart work is resetting the piggy bank, while the shared restart flow stays in
 * BaseRestartController, which receives the celebration and services.
 */
using Common;
using Match3Museum;

namespace Assets.External.Match3.scripts._impl.CelebrationsManager
{
    public class PiggyBankRestartController : BaseRestartController
    {
        private readonly IActionsManager _actionsManager;
        private readonly IPiggyBankCelebration _restorationCelebration;
        private readonly IPiggyBank _piggyBank;

        public PiggyBankRestartController(
            IPiggyBankCelebration celebration, 
            ISaveManager saveManager, 
            IGameInitializator gameInitializator, 
            IServerTimeLoader serverTimeLoader,
            IActionsManager actionsManager, 
            ILocationMap locationMap, 
            ICelebrationsConfig celebrationsConfig, 
            ILoaderManager loaderManager, 
            IPoolManager poolManager,
            IPiggyBank piggyBank,
            ILevelLosingStreakManager levelLosingStreakManager)
            : base(celebration, saveManager, gameInitializator, serverTimeLoader, locationMap, celebrationsConfig, loaderManager, poolManager, levelLosingStreakManager)
        {
            _actionsManager = actionsManager;
            _piggyBank = piggyBank;
            _restorationCelebration = celebration;
        }

        protected override bool IsRestartNeededInternal
        {
            // No condition is checked: a restart is requested every time.
            get { return true; }
        }

        protected override void RestartInternal()
        {
            // Clears the piggy bank's state as the controller's entire restart step.
            _piggyBank.Reset();
        }
    }
}
