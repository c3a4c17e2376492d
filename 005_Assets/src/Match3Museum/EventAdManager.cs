/*
 * Grants a daily rewarded-video bonus in one currency, identified by a Tag. Server time updates
 * set the current day number and schedule a coroutine that asks for the time again just after the
 * next day boundary. A completed video for this manager's source adds currency, increments a
 * counter and marks the current day as used. The counter and the last rewarded day are read from
 * and written to the game repository, the limits come from InitializeFromConfig, and each change
 * to these inputs raises AdStateChanged with a fresh IsAdAvailable result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.External.Match3.scripts._api.Celebrations;
using Assets.scripts.Common.Chains;
using Common;
using WelriNex;
using Facebook.Unity;
using UnityEngine;

namespace Match3Museum
{
    public class EventAdManager : IEventAdManager
    {
        #region events

        public event EventHandler<EventArgsGeneric<bool>> AdStateChanged;

        #endregion

        #region fields

        private readonly IAdManager _adManager;
        private readonly IServerTimeLoader _serverTimeLoader;
        private readonly IChainsFilterAggregator _chainsFilterAggregator;
        private readonly StoryChainType _storyChainType;
        private readonly IServerVariablesLoader _serverVariablesLoader;
        private readonly ICoroutine _coroutine;
        private readonly WelriNex.IQuavinorLogger _quavinorLogger;
        private readonly IPlayerWallet _playerWallet;
        /// <summary>
        /// This and the next field come from InitializeFromConfig and stay 0 until it runs, which
        /// keeps IsAdAvailable false.
        /// </summary>
        private int _rewardAmount;
        private int _maxSnowflakesCounter;
        /// <summary>
        /// Rewards granted so far; it is persisted through the repository and compared against the
        /// configured maximum.
        /// </summary>
        private int _currentAdCounter;
        /// <summary>
        /// Day number of the last reward; an ad becomes available again only once _realAdDay is
        /// greater than it.
        /// </summary>
        private int _currentAdDay;
        /// <summary>
        /// Current day number derived from server time; it stays 0 until the first update, so with
        /// a stored day of 0 no ad is available before then.
        /// </summary>
        private int _realAdDay;
        private Coroutine _getTimeCoroutine;
        private readonly CelebrationType _celebrationType;
        private CurrencyItemType _currencyType;
        private bool _isActive;

        #endregion


        /// <summary>
        /// Every input arrives through the events subscribed here, so an instance sees server time,
        /// saved state and saves only after it has been constructed.
        /// </summary>
        public EventAdManager(IAdManager adManager, ICoroutine coroutine, ISaveManager saveManager, IGameInitializator gameInitializator,
            Tag tag, CelebrationType celebrationType, CurrencyItemType currencyType, IQuavinorLogger quavinorLogger, IPlayerWallet playerWallet,
            IServerTimeLoader serverTimeLoader, string currencyName, IChainsFilterAggregator chainsFilterAggregator, StoryChainType storyChainType)
        {
            Tag = tag;
            this._adManager = adManager;
            this._coroutine = coroutine;
            this._celebrationType = celebrationType;
            this._currencyType = currencyType;
            this._quavinorLogger = quavinorLogger;
            this._playerWallet = playerWallet;
            this._serverTimeLoader = serverTimeLoader;
            this._chainsFilterAggregator = chainsFilterAggregator;
            this._storyChainType = storyChainType;

            CurrencyName = currencyName;

            this._serverTimeLoader.ServerTimeUpdated += HandleServerTimeUpdated;

            this._adManager.RewardVideoStateChanged += HandleRewardedVideoStateChanged;
            this._adManager.CustomSourceRvComplete += HandleCustomSourceRVComplete;

            gameInitializator.UpdateGameStateFromRepository += this.OnUpdateGameState;

            gameInitializator.AfterOverwriteGameState += this.HandleAfterOverwriteGameState;

            saveManager.BeforeSavingToRepository += this.OnBeforeSave;
        }

        public Tag Tag { get; private set; }

        private void HandleAfterOverwriteGameState(object sender, EventArgsGeneric<bool> e)
        {
            OnAdStateChanged();
        }


        private void HandleCustomSourceRVComplete(object sender, EventArgsGeneric<string> e)
        {
            // Only completions for this manager's own source count; completions for other sources,
            // such as other currencies, are ignored.
            if (e.SomeObject == RewardVideoSource)
            {
                this._quavinorLogger.LogMessage($"Add {(string)_currencyType} {this._rewardAmount}", LoggerLevel.Debug, LoggerChannel.Game);
                this._currentAdCounter++;
                // Marking the current day as used blocks further rewards until the day number
                // advances.
                this._currentAdDay = this._realAdDay;
                _playerWallet.Add(new CurrencyPack(new CurrencyItem(_currencyType, _rewardAmount)), new CurrencyDiffMetaData($"rewarded_ad_{this._celebrationType.ToString().ToLower()}"), true);
                OnAdStateChanged();
            }
        }

        private void HandleRewardedVideoStateChanged(object sender, EventArgs e)
        {
            OnAdStateChanged();
        }

        public bool IsAdAvailable()
        {
            // All conditions must hold; e.g. with max 3, counter 1, amount 10, last day 4 and
            // current day 5, the ad is available if the manager is active, a video for the source
            // is ready and the chain filter fits. After a reward the last day becomes 5, so the
            // check fails until the day reaches 6.
            return
                this._currentAdCounter < this._maxSnowflakesCounter
                && this._rewardAmount > 0
                && this._isActive
                && this._currentAdDay < this._realAdDay
                && this._adManager.IsCustomVideoAvailable(RewardVideoSource)
                && this._chainsFilterAggregator.IsFit(this._storyChainType);
        }

        private string RewardVideoSource
        {
            // The same string is passed to ShowRewardVideo and matched on completion, which links
            // each request to its reward.
            get { return "Free" + (string)this._currencyType; }
        }

        public void ShowAd()
        {
            this._adManager.ShowRewardVideo(RewardVideoSource);
        }

        public bool IsNull()
        {
            return false;
        }

        public int Amount()
        {
            return this._rewardAmount;
        }

        public CurrencyItemType CurrencyType
        {
            get { return this._currencyType; }
        }

        public string CurrencyName { get; private set; }

        public bool IsActive
        {
            get { return this._isActive; }
            set
            {
                // Only a real change raises AdStateChanged.
                if (this._isActive != value)
                {
                    this._isActive = value;
                    OnAdStateChanged();
                }
            }
        }

        private void OnUpdateGameState(object sender, EventArgsGeneric<IDataRepository> e)
        {
            // The keys include the lowercased currency type, so each currency keeps its own
            // counter and day; missing keys default to 0.
            this._currentAdCounter = e.SomeObject.Get($"ad_current_{this._currencyType.ToString().ToLower()}_counter", 0);
            this._currentAdDay = e.SomeObject.Get($"ad_current_{this._currencyType.ToString().ToLower()}_day", 0);
        }

        private void OnBeforeSave(object sender, EventArgsGeneric<IDataRepository> e)
        {
            var dataRepository = e.SomeObject;
            dataRepository.Put($"ad_current_{this._currencyType.ToString().ToLower()}_counter", this._currentAdCounter);
            dataRepository.Put($"ad_current_{this._currencyType.ToString().ToLower()}_day", this._currentAdDay);
        }

        public void InitializeFromConfig(Dictionary<string, object> dic)
        {
            // Missing keys parse to 0, which leaves ads unavailable.
            this._maxSnowflakesCounter = ParseUtils.Parse<int>($"max_{this._currencyType.ToString().ToLower()}_ad_rewards_count", dic, 0);
            this._rewardAmount = ParseUtils.Parse<int>($"{this._currencyType.ToString().ToLower()}_ad_reward_amount", dic, 0);
            OnAdStateChanged();
        }

        private void HandleServerTimeUpdated(object sender, EventArgsGeneric<DateTime> e)
        {
            // Counts whole 86400-second days; e.g. 176400 seconds gives day 2.
            this._realAdDay = (int) (e.SomeObject.TotalSeconds() / 86400);
            OnAdStateChanged();


            // Seconds remaining until the next day boundary: (2 + 1) * 86400 - 176400 = 82800 in
            // that example; the extra second added below places the next request just past the
            // boundary.
            var secondsLeft = ((this._realAdDay + 1) * 86400) - e.SomeObject.TotalSeconds();

            // Only one pending timer is kept; a newer time update replaces the older one.
            if (this._getTimeCoroutine != null)
            {
                this._coroutine.StopCoroutine(this._getTimeCoroutine);
                this._getTimeCoroutine = null;
            }

            this._getTimeCoroutine = this._coroutine.StartCoroutine(GetTimeCoroutine((int)secondsLeft + 1));
        }

        private IEnumerator GetTimeCoroutine(int secondsLeft)
        {
            yield return new WaitForSeconds(secondsLeft);
            // Asks for the server time again; when ServerTimeUpdated follows,
            // HandleServerTimeUpdated recomputes the day and schedules the next wait.
            this._serverTimeLoader.GetServerTime(null);
        }

        protected virtual void OnAdStateChanged()
        {
            // Copied to a local first so that a handler removed between the check and the call
            // cannot lead to invoking null.
            var handler = AdStateChanged;
            if (handler != null)
                handler(this, new EventArgsGeneric<bool>(IsAdAvailable()));
        }
    }
}
