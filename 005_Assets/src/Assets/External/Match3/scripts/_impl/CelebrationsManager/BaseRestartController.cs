/*
 * Decides when a stopped celebration event may restart, and restarts it. The matching config item
 * is looked up when the celebrations config loads. A per-event restart counter is read from
 * incoming game state and written into the save data before each save. IsRestartNeeded runs a
 * chain of checks that ends with a subclass hook. Restart changes state inside a save transaction,
 * saves, and then uses the loader to start the event again. Subclasses can change the counter key,
 * add a restart condition and add restart steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using Match3Museum;

namespace Assets.External.Match3.scripts._impl.CelebrationsManager
{
    public class BaseRestartController : ICelebrationRestartController
    {
        private readonly ICelebration _celebration;
        private readonly ISaveManager _saveManager;
        private readonly IGameInitializator _gameInitializator;
        private readonly IServerTimeLoader _serverTimeLoader;
        private readonly ILocationMap _locationMap;
        private readonly ICelebrationsConfig _celebrationsConfig;
        private readonly ILoaderManager _loaderManager;
        private readonly IPoolManager _poolManager;
        private readonly ILevelLosingStreakManager _levelLosingStreakManager;
        
        /// <summary>
        /// Counts restarts already made; it persists through DoBeforeSave and HandleUpdateGameState
        /// under the same key.
        /// </summary>
        private int _celebrationRestartCounter;

        /// <summary>
        /// Stays null until the config loads, or when no item matches the event id, and
        /// IsRestartNeeded then returns false.
        /// </summary>
        protected ICelebrationConfigItem _config;

        public BaseRestartController(ICelebration celebration,
            ISaveManager saveManager,
            IGameInitializator gameInitializator,
            IServerTimeLoader serverTimeLoader,
            ILocationMap locationMap,
            ICelebrationsConfig celebrationsConfig,
            ILoaderManager loaderManager,
            IPoolManager poolManager,
            ILevelLosingStreakManager levelLosingStreakManager)
        {
            _celebration = celebration;
            _saveManager = saveManager;
            _gameInitializator = gameInitializator;
            _serverTimeLoader = serverTimeLoader;
            _locationMap = locationMap;
            _celebrationsConfig = celebrationsConfig;
            _loaderManager = loaderManager;
            _poolManager = poolManager;
            _levelLosingStreakManager = levelLosingStreakManager;
            
            _celebrationsConfig.Loaded += HandleCelebrationsConfigLoaded;
            _saveManager.BeforeSaving += DoBeforeSave;
            gameInitializator.UpdateGameState += HandleUpdateGameState;
        }

        private void HandleCelebrationsConfigLoaded(object sender, EventArgs e)
        {
            _config = _celebrationsConfig.Items.FirstOrDefault(i => i.EventId == _celebration.EventId);
        }

        private void HandleUpdateGameState(object sender, EventArgsGeneric<Dictionary<string, object>> e)
        {
            // Uses 0 as the default passed in, so a state without the key resets the counter.
            _celebrationRestartCounter = ParseUtils.Parse(GetRestartCounterVarName(), e.SomeObject, 0);
        }

        private void DoBeforeSave(object sender, EventArgsGeneric<Dictionary<string, object>> e)
        {
            // Dictionary.Add throws if the key is already present, so the counter key must not
            // collide with other save entries.
            e.SomeObject.Add(GetRestartCounterVarName(), _celebrationRestartCounter);
        }

        /// <summary>
        /// For example, EventId "summer" gives "summer_celebration_restart_counter"; changing the
        /// override means counts saved under the old key are not read.
        /// </summary>
        protected virtual string GetRestartCounterVarName()
        {
            return _celebration.EventId + "_celebration_restart_counter";
        }

        public bool IsRestartNeeded
        {
            get
            {
                if (_gameInitializator.IsUpdateInProgress)
                {
                    return false;
                }

                if (_config == null)
                {
                    return false;
                }

                // Both keys are required here even though the delay is later parsed with a default
                // of 0.
                if (!_config.Params.ContainsKey("restart_allowed_new")
                    || !_config.Params.ContainsKey("restart_condition_time_delay"))
                {
                    return false;
                }

                var restartAllowed = ParseUtils.Parse("restart_allowed_new", _config.Params, false);
                if (!restartAllowed)
                {
                    return false;
                }

                var maxRestartsCount = ParseUtils.Parse("max_number_of_restarts", _config.Params, 1);
                // -1 means no limit; with the default of 1, one restart makes the counter 1 >= 1
                // and blocks further restarts.
                if (maxRestartsCount != -1 && _celebrationRestartCounter >= maxRestartsCount)
                {
                    return false;
                }

                if (!_celebration.WasAlreadyStoppedBefore)
                {
                    return false;
                }

                var restartDelayInSeconds = ParseUtils.Parse("restart_condition_time_delay", _config.Params, 0);
                
                UnityEngine.Debug.Log("Time to restart:" + (restartDelayInSeconds - ((_serverTimeLoader.CurrentTime - _celebration.EventStoppedTime).TotalSeconds)));
                
                // For example, a delay of 3600 with the event stopped 1800 seconds ago gives 1800
                // < 3600, so no restart yet.
                if ((_serverTimeLoader.CurrentTime - _celebration.EventStoppedTime).TotalSeconds < restartDelayInSeconds)
                {
                    return false;
                }

                if (!_locationMap.IsLoaded())
                {
                    return false;
                }

                // Extra condition from subclasses; the base returns true.
                if (!IsRestartNeededInternal)
                {
                    return false;
                }

                return true;
            }
        }

        protected virtual bool IsRestartNeededInternal
        {
            get { return true; }
        }

        protected virtual void RestartInternal()
        {
        }
        
        public void Restart()
        {
            // RestartInternal, the celebration restart and the counter increment are grouped in
            // one transaction before saving.
            var transaction = new EmptyTransactionHolder();
           _saveManager.StartTransaction(transaction);
            
            RestartInternal();

            _celebration.Restart();
            _celebrationRestartCounter++;
            _saveManager.StopTransaction(transaction);
            
            // Saves after the transaction closes, so the incremented counter goes through
            // DoBeforeSave.
            _saveManager.Save(false, false);

            if (_celebration.EventMechanics != null)
            {
                _levelLosingStreakManager.ResetStreak(_celebration.EventMechanics.LevelChainType);
            }
            _celebration.PrepareResources();
            // Declared before it is assigned so the handler can unsubscribe itself and run only
            // once.
            EventHandler completeInit = null;
            completeInit = (object o, EventArgs args1) =>
            {
                _loaderManager.LoaderDone -= completeInit;
                _celebration.StartOrContinue();
            };

            _loaderManager.AddCommand(_poolManager.Create<UnloadUnusedResourcesCommand>());
            _loaderManager.AddCommand(_poolManager.Create<LoadAppropriateCollectionsCommand>());
            // Subscribed before StartLoader so the completion event is not missed; StartOrContinue
            // runs only after both queued commands finish.
            _loaderManager.LoaderDone += completeInit;
            _loaderManager.StartLoader(LoaderMode.Narrative);
        }
    }
}
