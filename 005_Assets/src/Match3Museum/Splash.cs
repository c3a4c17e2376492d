/*
 * Registers itself as a scenario lock when constructed. When GameInitialized fires, it sets
 * Loaded, removes the lock and raises LoadingFinished, in that order.
 */
using System;
using Assets.scripts.Common.Scenarios.Global.Locks;

namespace Match3Museum
{
    /// <summary>
    /// The loading screen: it covers the game, holding the scenarios back, until the boot list is
    /// done.
    /// </summary>
    public class Splash : ISplash, IScenarioLock
    {
        private readonly IScenariosLocker _scenariosLocker;

        public Splash(IGameInitializator gameInitializator, IScenariosLocker scenariosLocker)
        {
            _scenariosLocker = scenariosLocker;
            // Added in the constructor, so scenarios are held from the moment the splash exists.
            _scenariosLocker.AddLocker(this);
            gameInitializator.GameInitialized += HandleGameInitialized;
        }

        public event EventHandler LoadingFinished;

        public bool Loaded { get; private set; }

        public ScenarioLockTypes LockType => ScenarioLockTypes.Unknown;

        private void HandleGameInitialized(object sender, EventArgs e)
        {
            Loaded = true;
            // Removed before LoadingFinished, so its listeners already see scenarios unlocked.
            _scenariosLocker.RemoveLocker(this);
            var handler = LoadingFinished;
            if (handler != null) handler(this, EventArgs.Empty);
        }
    }
}
