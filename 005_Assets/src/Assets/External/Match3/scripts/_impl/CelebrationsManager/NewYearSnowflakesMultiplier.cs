/*
 * Runs a reward multiplier for the Snowflakes2019 currency. SetParams loads the configuration,
 * CheckConditions decides whether the player is eligible, and Activate switches the multiplier on:
 * it queues a popup scenario, registers the multiplier with the rewards multiplier manager, saves
 * and raises Activated. Only the active flag is stored, under a fixed key, through the save
 * manager and game initializator events subscribed in the constructor. A load that finds the flag
 * set raises Activated again. Deactivate clears the flag and removes the currency's multiplier.
 */
using Assets.scripts.Common;
using Assets.scripts.Common.Rewards;
using Assets.scripts.Common.Scenarios.Global;
using Assets.scripts.Common.Scenarios.Global.Conditions;
using Assets.scripts.Common.Scenarios.Global.Scenarios;
using Assets.scripts.Common.States.Narrative;
using Common;
using Match3Museum;
using System;
using System.Collections.Generic;

namespace Assets.External.Match3.scripts._impl.CelebrationsManager
{
    public class NewYearSnowflakesMultiplier : INewYearSnowflakesMultiplier
    {
        /// <summary>
        /// Holds the configuration that SetParams reads. Until then every value is false or zero,
        /// so IsEnabled is false and CheckConditions fails.
        /// </summary>
        private readonly NewYearSnowflakesMultiplierData _newYearSnowflakesMultiplierData = 
            new NewYearSnowflakesMultiplierData();

        private const string NEW_YEAR_SNOWFLAKES_STATE = "newyear2019_snowflakes_with_multiplier_state";

        private readonly ISaveManager _saveManager;
        private readonly IGameInitializator _gameInitializator;
        private readonly IGamePlayManager _gamePlayManager; 
        private readonly IScenariosQueue _scenariosQueue;
        private readonly IPoolManager _poolManager;
        private readonly IRewardsMultiplierManager _rewardsMultiplierManager;

        public NewYearSnowflakesMultiplier(ISaveManager saveManager, IGameInitializator gameInitializator,
            IScenariosQueue scenariosQueue, IPoolManager poolManager, IRewardsMultiplierManager rewardsMultiplierManager)
        {
            _saveManager = saveManager;
            _gameInitializator = gameInitializator;
            _scenariosQueue = scenariosQueue;
            _poolManager = poolManager;
            _rewardsMultiplierManager = rewardsMultiplierManager;

            _saveManager.BeforeSavingToRepository += SaveManagerOnBeforeSaving;
            _gameInitializator.UpdateGameStateFromRepository += GameInitializatorOnUpdateGameState;
        }

        private void GameInitializatorOnUpdateGameState(object sender, EventArgsGeneric<IDataRepository> e)
        {
            // The current flag serves as the default, so loading a save that lacks the key leaves
            // the state unchanged.
            IsActive = e.SomeObject.Get(NEW_YEAR_SNOWFLAKES_STATE, IsActive);
            if (IsActive)
            {
                OnActivated();
            }
        }

        private void SaveManagerOnBeforeSaving(object sender, EventArgsGeneric<IDataRepository> e)
        {
            e.SomeObject.Put(NEW_YEAR_SNOWFLAKES_STATE, IsActive);
        }

        public bool IsEnabled => _newYearSnowflakesMultiplierData.Enabled;

        public event EventHandler Activated;

        /// <summary>
        /// Reads 1 while inactive and the configured value otherwise; for example, a configured 3
        /// gives 1 before Activate and 3 after it.
        /// </summary>
        public int Multiplier => !IsActive ? 1 : _newYearSnowflakesMultiplierData.Multiplier;
        public bool IsActive { get; private set; }
        public CurrencyItemType CurrencyItem => CurrencyItemType.Snowflakes2019;

        /// <summary>
        /// Passes only when the feature is enabled, hours is strictly below HoursBeforeFinish, and
        /// doneTasksAmount is at most MaxFinishedTasksAmount. For example, with limits 24 and 5,
        /// hours 23 with 5 tasks passes, but hours 24 fails.
        /// </summary>
        public bool CheckConditions(int hours, int doneTasksAmount)
        {
            return _newYearSnowflakesMultiplierData.Enabled &&
                   hours < _newYearSnowflakesMultiplierData.HoursBeforeFinish &&
                   doneTasksAmount <= _newYearSnowflakesMultiplierData.MaxFinishedTasksAmount;
        }

        public void Activate()
        {
            // Must be set before Multiplier is read below; otherwise the manager would register 1
            // instead of the configured value.
            IsActive = true;
            // The multiplier window scenario is gated by four conditions: app loading has
            // finished, no level is loading, the HUD is the top window, and the narrative state is
            // Story.
            _scenariosQueue.AddScenario(new ExtendedScenario(
                    _poolManager.Create<ShowWindowScenario>(LogicAtomWindow.NEWYEAR2019_EVENT_MULTIPLIER_WINDOW, new Dictionary<TypeOfParam, object>(), true),
                    new MultiplePopupCondition(new List<IScenarioCondition>()
                    {
                        _poolManager.Create<AppLoadingFinishedCondition>(),
                        _poolManager.Create<NoLoadingLevelCondition>(),
                        _poolManager.Create<TopWindowCondition>(LogicAtomWindow.HUD),
                        _poolManager.Create<global::Common.NarrativeStateCondition>(NarrativeStateTypes.Story),
                    })
                )
            );

            _rewardsMultiplierManager.AddMultiplier(CurrencyItem, Multiplier);

            // Saves straight away so that the new active flag is stored.
            _saveManager.Save(false, false);
            OnActivated();
        }

        public void SetParams(Dictionary<string, object> paramsDictionary)
        {
            // Wraps the raw parameter dictionary in a repository so the data object can read its
            // keys with defaults.
            IDataRepository dic = new DataRepository();
            dic.SetRawDictionary(paramsDictionary);
            _newYearSnowflakesMultiplierData.DeSerialize(dic);
        }

        public void Deactivate()
        {
            IsActive = false;
            _rewardsMultiplierManager.RemoveMultiplier(CurrencyItem);
        }

        private void OnActivated()
        {
            Activated?.Invoke(this, EventArgs.Empty);
        }
    }
}
