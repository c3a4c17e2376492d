/*
 * Shows a rewarded video at forced points during match-3 play and pays coins when the video
 * finishes. Each ForcedAdTime signal counts toward the frequency of the config entry for the
 * player's next level; reaching that frequency resets the counter, shows the video and saves.
 * Completion of the forced source queues a thanks window that waits for the HUD or the match-3
 * window and then adds the reward coins. The counter is persisted through the save and load
 * events, and the reward amount comes from server variables.
 */
using System;
using Assets.scripts.Common.Scenarios.Global;
using Assets.scripts.Common.Scenarios.Global.Conditions;
using Assets.scripts.Common.Scenarios.Global.Scenarios;
using Common;
using Match3;
using UnityEngine;

namespace Match3Museum
{
    public class ForcedAdController : IForcedAdController
    {
        #region const

        /// <summary>
        /// The same string requests the video, identifies its completion and tags the coin credit.
        /// </summary>
        private const string ForcedAdSource = "forced_ad";

        #endregion

        #region fields

        private readonly IAdManager _adManager;
        private readonly IForcedAdConfig _forcedAdConfig;
        private readonly IMatch3LevelManager _match3LevelManager;
        private readonly IPlayerProgress _playerProgress;
        private readonly IGameInitializator _gameInitializator;
        private readonly ISaveManager _saveManager;
        private readonly IUIManager _uiManager;
        private readonly IPlayerWallet _playerWallet;
        private readonly IServerVariablesLoader _serverVariablesLoader;
        private readonly IPoolManager _poolManager;
        private readonly IScenariosQueue _scenariosQueue;

        /// <summary>
        /// Signals counted since the last forced ad was shown.
        /// </summary>
        private int _forcedAdCounter;
        private int _reward;

        #endregion

        public ForcedAdController(IAdManager adManager, IForcedAdConfig forcedAdConfig,
            IMatch3LevelManager match3LevelManager, IPlayerProgress playerProgress,
            IGameInitializator gameInitializator, ISaveManager saveManager, IUIManager uiManager, IPlayerWallet playerWallet,
            IServerVariablesLoader serverVariablesLoader, IPoolManager poolManager, IScenariosQueue scenariosQueue)
        {
            this._adManager = adManager;
            this._forcedAdConfig = forcedAdConfig;
            this._match3LevelManager = match3LevelManager;
            this._playerProgress = playerProgress;
            this._gameInitializator = gameInitializator;
            this._saveManager = saveManager;
            this._uiManager = uiManager;
            this._playerWallet = playerWallet;
            this._serverVariablesLoader = serverVariablesLoader;
            this._poolManager = poolManager;
            this._scenariosQueue = scenariosQueue;

            this._saveManager.BeforeSavingToRepository += HandleBeforeSaving;
            this._gameInitializator.UpdateGameStateFromRepository += HandleUpdateGameState;
            this._match3LevelManager.ForcedAdTime += HandleForcedAdTime;
            this._adManager.CustomSourceRvComplete += HandleCustomSourceRvComplete;
            this._serverVariablesLoader.VariablesLoaded += HandleVariablesLoaded;
        }

        public int Reward
        {
            get { return this._reward; }
        }

        private void HandleVariablesLoaded(object sender, EventArgsGeneric<IDataRepository> e)
        {
            // Defaults to 0 when the variable is absent, in which case a forced ad pays nothing.
            this._reward = e.SomeObject.Get("forced_ad_reward", 0);
        }

        private void HandleCustomSourceRvComplete(object sender, EventArgsGeneric<string> e)
        {
            if (e.SomeObject == ForcedAdSource)
            {
                // The window receives the coin balance read before the reward is added below.
                var scenario = this._poolManager.Create<ShowWindowScenario>(LogicAtomWindow.THANKS_FOR_WATCHING_WINDOW,
                    new System.Collections.Generic.Dictionary<TypeOfParam, object>
                    {
                        {TypeOfParam.CurrentMoney, this._playerWallet.GetCoinsAmount()},
                        {TypeOfParam.Reward, this._reward}
                    },
                    true);

                // Queued behind a condition so that the thanks window opens only when the HUD or
                // the match-3 window is on top.
                this._scenariosQueue.AddScenario(new ExtendedScenario(scenario, this._poolManager.Create<TopWindowsCondition>(new System.Collections.Generic.List<LogicAtomWindow>{ LogicAtomWindow.HUD, LogicAtomWindow.MATCH3_WINDOW })));
                this._playerWallet.Add(CurrencyItemsHelper.FromCoins(this._reward), new CurrencyDiffMetaData(ForcedAdSource), true);
            }
        }

        private void HandleUpdateGameState(object sender, EventArgsGeneric<IDataRepository> e)
        {
            this._forcedAdCounter = e.SomeObject.Get("forced_ad_counter", 0);
        }

        private void HandleBeforeSaving(object sender, EventArgsGeneric<IDataRepository> e)
        {
            e.SomeObject.Put("forced_ad_counter", this._forcedAdCounter);
        }

        public bool CanShowForcedVideo()
        {
            // Uses PlayerLevel + 1, the same level HandleForcedAdTime looks up; it checks only
            // that a config entry exists, not the frequency or whether a video is ready.
            var adConfigItem = this._forcedAdConfig.GetAppropriateItem(this._playerProgress.PlayerLevel + 1);
            return adConfigItem != null;
        }

        private void HandleForcedAdTime(object sender, EventArgs e)
        {
            // With ads disabled, the signal is not counted at all.
            if (!this._adManager.IsAdEnabled)
                return;

            var adConfigItem = this._forcedAdConfig.GetAppropriateItem(this._playerProgress.PlayerLevel + 1);
            if (adConfigItem != null)
            {
                // The counter grows even when no video is ready. With Frequency 3 and no video at
                // the third signal, the ad is shown at the first later signal that finds a video,
                // and the counter then returns to 0.
                this._forcedAdCounter++;

                // A Frequency of 0 or less never shows an ad; Frequency 3 shows one on every third
                // counted signal.
                if (adConfigItem.Frequency > 0 && adConfigItem.Frequency <= this._forcedAdCounter && this._adManager.HasRewardVideo)
                {
                    this._forcedAdCounter = 0;
                    ShowAd();

                    //обязательно сохранить прогресс иначе если пользователь принудительно закроет игру практически сразу после просмотра видоса то игра может не сохраниться
                    this._saveManager.Save(false, false);
                }
            }
        }

        private void ShowAd()
        {
            if (this._adManager.HasRewardVideo)
            {
                this._adManager.ShowRewardVideo(ForcedAdSource);
            }
        }
    }
}
