/*
 * Tracks a regenerating energy currency in the player wallet, along with time-limited grants of
 * unlimited energy. The constructor subscribes for the object's whole lifetime to binding changes,
 * to game-state loading and overwriting, and to saving. The profile-relative handlers (meta game,
 * wallet, game loop tick) are attached in InitUserProfileRelative, detached before an overwrite
 * and attached again after it. On each tick, UpdateEnergy grants the whole energy units earned
 * since _accumulationStartTime, up to MaxEnergy, and advances the unlimited-energy timers. A level
 * spends one energy on its first action and may give it back on a win, and while unlimited energy
 * is active, wallet changes top the energy up to MaxEnergy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.scripts.Common.Bindings;
using UnityEngine;

namespace Match3Museum
{
    using Common;
    using Match3;

    public class EnergyManager : IEnergyManager, IRewardHandler
    {
        private readonly IGameInitializator _gameInitializator;
        private readonly ISaveManager _saveManager;
        private readonly IConfigs _configs;
        private readonly IPlayerWallet _playerWallet;
        private readonly IGameLoop _gameLoop;
        private readonly IMetaGame<GameResultType> _metaGame;
        private readonly ISwapItemsManager _swapItemsManager;
        private readonly IMatch3LevelManager _match3LevelManager;
        private readonly IServerTimeLoader _serverTimeLoader;
        private readonly ICurrencyConfig _currencyConfig;
        private readonly ICurrencyBindings _currencyBindings;

        private readonly string _timerKey;
        private readonly string _unlimitedEnergyStatusKey;

        private readonly CurrencyItemType _rewardUnlimitedSecondsType;

        /// <summary>
        /// Last countdown value passed to TimerChanged, compared against the fresh value in
        /// UpdateEnergy.
        /// </summary>
        private int _prevTimeToNextEnergy;
        /// <summary>
        /// Server time in seconds from which the next energy unit is counted; 0 means unset, which
        /// TimeToNextEnergy reports as 0 remaining. It is persisted under _timerKey.
        /// </summary>
        private int _accumulationStartTime;
        /// <summary>
        /// Persisted unlimited-energy entries, one per source key, while _activeTimers holds the
        /// entries whose Finished event this class is subscribed to, so they can be unsubscribed
        /// later.
        /// </summary>
        private List<UnlimitedEnergyData> _unlimitedEnergy = new List<UnlimitedEnergyData>();
        private List<UnlimitedEnergyData> _activeTimers = new List<UnlimitedEnergyData>();

        /// <summary>
        /// Set by FirstTurnMade when it spent energy for the current level, and read by
        /// BeforeMetaGameFinished to decide on a refund.
        /// </summary>
        private bool _energyDecremented;
        /// <summary>
        /// Stops DoOnPlayerCurrencyChanged from acting again while it is resetting the wallet, in
        /// case that reset raises CurrencyChanged.
        /// </summary>
        private bool _lock;
        /// <summary>
        /// Wallet amount captured right after the first-turn spend.
        /// </summary>
        private int _energyCountOnStartGame;

        public EnergyManager(IGameInitializator gameInitializator, ISaveManager safeManager, IConfigs configs,
            IPlayerWallet playerWallet, IGameLoop gameLoop, IMetaGame<GameResultType> metaGame,
            ISwapItemsManager swapItemsManager, IMatch3LevelManager match3LevelManager, IServerTimeLoader serverTimeLoader,
            ICurrencyConfig currencyConfig, CurrencyItemType currency, string timerKey,
            string unlimitedEnergyStatusKey, CurrencyItemType rewardUnlimitedSecondsType, ICurrencyBindings currencyBindings)
        {
            _gameInitializator = gameInitializator;
            _saveManager = safeManager;
            _configs = configs;
            _playerWallet = playerWallet;
            _gameLoop = gameLoop;
            _metaGame = metaGame;
            _swapItemsManager = swapItemsManager;
            _match3LevelManager = match3LevelManager;
            _serverTimeLoader = serverTimeLoader;
            _currencyConfig = currencyConfig;
            Currency = currency;
            _timerKey = timerKey;
            _unlimitedEnergyStatusKey = unlimitedEnergyStatusKey;

            _rewardUnlimitedSecondsType = rewardUnlimitedSecondsType;

            _currencyBindings = currencyBindings;
            
            // A binding change only raises EnabledStateChanged; IsEnabled reads the bindings live
            // each time.
            _currencyBindings.BindingsChanged += HandleBindingsChanged;

            gameInitializator.UpdateGameStateFromRepository += UpdateGameState;
            gameInitializator.BeforeOverwriteGameState += HandleBeforeOverwriteGameState;
            gameInitializator.AfterOverwriteGameState += HandleAfterOverwriteGameState;

            _saveManager.BeforeSavingToRepository += BeforeSaving;

            _metaGame = metaGame;

            // HandleBeforeOverwriteGameState and HandleAfterOverwriteGameState detach and reattach
            // these handlers, so both methods must stay balanced or handlers would run twice.
            InitUserProfileRelative();
        }

        private void HandleBindingsChanged(object sender, EventArgs e)
        {
            OnEnabledStateChanged();
        }

        private void HandleTick(object sender, EventArgs e)
        {
            UpdateEnergy();
        }
        
        private void HandleAfterOverwriteGameState(object sender, EventArgsGeneric<bool> e)
        {
            InitUserProfileRelative();
        }

        private void HandleBeforeOverwriteGameState(object sender, EventArgsGeneric<bool, IPendingOperationsContainer> e)
        {
            DisposeUserProfileRelative();
        }

        private void InitUserProfileRelative()
        {
            _metaGame.MetaGameStarted += OnLevelStarted;
            _metaGame.BeforeMetaGameFinished += BeforeMetaGameFinished;
            _playerWallet.CurrencyChanged += DoOnPlayerCurrencyChanged;
            _gameLoop.Tick += HandleTick;
            // Granting or removing unlimited energy goes through this handler, so an activated
            // grant refills energy at once.
            UnlimitedEnergyStatusChanged += DoOnPlayerCurrencyChanged;
            CheckUnlimitedEnergyTimer();
        }

        private void DisposeUserProfileRelative()
        {
            _metaGame.MetaGameStarted -= OnLevelStarted;
            _metaGame.BeforeMetaGameFinished -= BeforeMetaGameFinished;
            _playerWallet.CurrencyChanged -= DoOnPlayerCurrencyChanged;
            UnlimitedEnergyStatusChanged -= DoOnPlayerCurrencyChanged;
            _gameLoop.Tick -= HandleTick;
            // Iterates over a copy because the loop removes items from _activeTimers;
            // _unlimitedEnergy itself is left for UpdateGameState to replace.
            foreach (UnlimitedEnergyData item in new List<UnlimitedEnergyData>(_activeTimers))
            {
                item.Finished -= TimerInProcessOnFinished;
                _activeTimers.Remove(item);
            }
        }

        private void DoOnPlayerCurrencyChanged(object sender, EventArgs e)
        {
            // Does nothing unless some unlimited-energy entry is active.
            if (_lock || !UnlimitedEnergyStatus)
                return;
            _lock = true;
            // For example, with MaxEnergy 5 and 2 in the wallet, the amount is reset to 5; at or
            // above 5, it is left alone.
            if (_playerWallet.GetAmountByCurrency(Currency) < _configs.MaxEnergy)
            {
                _playerWallet.Reset(
                    CurrencyPack.FromItem(Currency, _configs.MaxEnergy),
                    new CurrencyDiffMetaData($"unlimited_{Currency.ToString().ToLower()}"));
            }

            _lock = false;
        }

        private void OnLevelStarted(object sender, EventArgs e)
        {
            // Removing before adding keeps repeated level starts from stacking subscriptions, and
            // FirstTurnMade unsubscribes itself so only the first action counts.
            _match3LevelManager.SomeActionOnLevel -= FirstTurnMade;
            _match3LevelManager.SomeActionOnLevel += FirstTurnMade;
        }

        private void FirstTurnMade(object sender, EventArgs e)
        {
            // Energy is spent only when unlimited energy is inactive and this manager's currency
            // is the one bound to the energy group.
            if (!UnlimitedEnergyStatus && IsEnabled)
            {
                _playerWallet.Spend(CurrencyPack.FromItem(Currency, 1));
                _energyDecremented = true;
            }
            else
            {
                _energyDecremented = false;
            }

            // Captured after the spend, so a win can be compared with the post-spend amount.
            _energyCountOnStartGame = _playerWallet.GetAmountByCurrency(Currency);
            _match3LevelManager.SomeActionOnLevel -= FirstTurnMade;
        }

        private void BeforeMetaGameFinished(object sender, EventArgsGeneric<GameResultType, bool> e)
        {
            // If no energy was spent for this level, the result changes nothing.
            if (_energyDecremented)
            {
                if (e.SomeFirstObject == GameResultType.Win)
                {
                    // For example, with MaxEnergy 5: starting full, the spend leaves 4, so
                    // _energyCountOnStartGame is 4 and a win at 4 adds 1 back. If the wallet rose
                    // to 6 during the level, neither test holds and nothing is added.
                    if (_playerWallet.GetAmountByCurrency(Currency) < _configs.MaxEnergy ||
                        _playerWallet.GetAmountByCurrency(Currency) <= _energyCountOnStartGame)
                    {
                        _playerWallet.Add(CurrencyPack.FromItem(Currency, 1));
                    }
                }
                else
                {
                    // On any result other than a win, the energy stays spent and listeners are
                    // told one unit was used.
                    EnergyDecremented?.Invoke(this, new EventArgsGeneric<int>(1));
                }
            }
            
        }

        private void BeforeSaving(object sender, EventArgsGeneric<IDataRepository> e)
        {
            e.SomeObject.Put(_timerKey, _accumulationStartTime);
            e.SomeObject.Put(_unlimitedEnergyStatusKey, _unlimitedEnergy);
        }

        private void UpdateGameState(object sender, EventArgsGeneric<IDataRepository> e)
        {
            // Defaults to 0 when the key is missing, which UpdateEnergy then replaces with the
            // current time.
            _accumulationStartTime = e.SomeObject.Get(_timerKey, 0);
            _unlimitedEnergy = e.SomeObject.GetArray<UnlimitedEnergyData>(_unlimitedEnergyStatusKey);
            // Entries that had already finished before loading are dropped.
            _unlimitedEnergy.RemoveAll(t => t.IsFinished);
        }

        public event EventHandler EnabledStateChanged;

        public event EventHandler<EventArgsGeneric<int>> EnergyDecremented;

        public CurrencyItemType Currency { get; private set; }

        public CurrencyItemType UnlimitedCurrency => _rewardUnlimitedSecondsType;

        public TimeSpan TimeBeforeNextEnergy => TimeSpan.FromSeconds(TimeToNextEnergy);

        /// <summary>
        /// Sums the remaining time over every entry, not only the running one.
        /// </summary>
        public TimeSpan UnlimitedEnergyTimeLeft => TimeSpan.FromSeconds(_unlimitedEnergy.Sum(t => t.AmoutOfTimeToFinish));

        public event EventHandler<EventArgsGeneric<TimeSpan>> TimerChanged;

        public event EventHandler UnlimitedEnergyTimerChanged;
        
        public void UpdateEnergy()
        {
            // Skips the update until server time is available, because all energy arithmetic uses
            // server seconds.
            if (!_serverTimeLoader.IsInitialized)
                return;

            int currentTime = CurrentTime;
            // While energy is full or the start time is unset, the start follows the current time,
            // so no credit builds up while at maximum.
            if (_playerWallet.GetAmountByCurrency(Currency) >= _configs.MaxEnergy || _accumulationStartTime == 0)
            {
                _accumulationStartTime = currentTime;
            }

            double intervalLong = currentTime - _accumulationStartTime;
            // Subtracting 0.5 before rounding approximates a floor. For example, with
            // EnergyAccumulationTime 300, an interval of 850 gives 2.33, rounded to 2, and an
            // interval of 950 gives 2.67, rounded to 3.
            int intervalInt = Convert.ToInt32(intervalLong / _configs.EnergyAccumulationTime - 0.5);
            // Limited to the number of units missing, so a full or overfull wallet gets 0.
            intervalInt =
                Mathf.Clamp(intervalInt, 0,
                    Mathf.Max(0, _configs.MaxEnergy - _playerWallet.GetAmountByCurrency(Currency)));
            if (intervalInt > 0)
            {
                _playerWallet.Add(CurrencyPack.FromItem(Currency, intervalInt),
                    new CurrencyDiffMetaData($"granted_{Currency.ToString().ToLower()}"));
                // Advances only by the units granted, so leftover time carries over. In the
                // 850-second case, the start moves by 600 and 250 seconds already count toward the
                // next unit.
                _accumulationStartTime += intervalInt * _configs.EnergyAccumulationTime;
            }

            int timeToNextEnergy = TimeToNextEnergy;
            if (_prevTimeToNextEnergy != timeToNextEnergy)
            {
                // The event carries the remaining time and is raised only when the countdown
                // changes.
                OnTimerChanged(TimeSpan.FromSeconds(timeToNextEnergy));
                _prevTimeToNextEnergy = timeToNextEnergy;
            }

            UnlimitedEnergyData unlimitedEnergy = _unlimitedEnergy.FirstOrDefault(t => t.IsInProcess);
            // If any entry lacks a timer, the running entry is compensated with the device's UTC
            // seconds instead of ticking; otherwise it ticks and listeners are notified.
            if (_unlimitedEnergy.Any(t => !t.HasTimer))
            {
                if (unlimitedEnergy != null)
                {
                    unlimitedEnergy.CompensateTime(Facebook.Unity.Utilities.TotalSeconds(DateTime.UtcNow));
                }
            }
            else if (unlimitedEnergy != null)
            {
                unlimitedEnergy.Tick();
                OnUnlimitedEnergyTimerChanged();
            }

            // When every entry has a timer but none is running, the next one is started.
            if (_unlimitedEnergy.Any())
            {
                if (_unlimitedEnergy.All(t => t.HasTimer))
                {
                    if (!_unlimitedEnergy.Any(t => t.IsInProcess))
                    {
                        CheckUnlimitedEnergyTimer();
                    }
                }
            }
        }

        public void RefillEnergy()
        {
            // For example, MaxEnergy 5 with 3 in the wallet adds 2.
            int count = _configs.MaxEnergy - _playerWallet.GetAmountByCurrency(Currency);
            _playerWallet.Add(CurrencyPack.FromItem(Currency, count), new CurrencyDiffMetaData("refill"));
        }

        public bool IsEnabled => _currencyBindings.GetCurrencyByGroup(CurrencyGroups.Energy) == Currency;

        /// <summary>
        /// Starts the first entry with a timer only when none is running. An entry that is already
        /// running, such as one restored from a save, only gets its Finished subscription, added
        /// once through _activeTimers.
        /// </summary>
        private void CheckUnlimitedEnergyTimer()
        {
            UnlimitedEnergyData inProcess = _unlimitedEnergy.FirstOrDefault(t => t.IsInProcess);
            if (inProcess == null)
            {
                inProcess = _unlimitedEnergy.FirstOrDefault(t => t.HasTimer);

                if (inProcess != null)
                {
                    _activeTimers.Add(inProcess);
                    inProcess.StartTimer(Facebook.Unity.Utilities.TotalSeconds(DateTime.UtcNow));
                    inProcess.Finished += TimerInProcessOnFinished;
                }
            }
            else
            {
                if (!_activeTimers.Contains(inProcess))
                {
                    _activeTimers.Add(inProcess);
                    inProcess.Finished += TimerInProcessOnFinished; 
                }
            }
        }

        /// <summary>
        /// Looks up the finished entry by key, removes it from both lists, and then starts the next
        /// entry that has a timer.
        /// </summary>
        private void TimerInProcessOnFinished(object sender, EventArgsGeneric<string> e)
        {
            UnlimitedEnergyData finishedTimer =
                _unlimitedEnergy.First(t => t.Key == e.SomeObject);
            finishedTimer.Finished -= TimerInProcessOnFinished;
            _unlimitedEnergy.Remove(finishedTimer);
            _activeTimers.Remove(finishedTimer);
            CheckUnlimitedEnergyTimer();
        }

        public event EventHandler<EventArgsGeneric<bool>> UnlimitedEnergyStatusChanged;

        public bool UnlimitedEnergyStatus => _unlimitedEnergy.Any(d => d.Status);

        /// <summary>
        /// A new source creates an active entry with the given seconds, while a known source has
        /// the seconds added to its existing entry. The method then saves and raises the status
        /// event, which can refill energy.
        /// </summary>
        public void AddUnlimitedEnergy(string source, long seconds = 0)
        {
            if (_unlimitedEnergy.All(kvp => kvp.Key != source))
            {
                _unlimitedEnergy.Add(new UnlimitedEnergyData(true, source, seconds));
            }
            else
            {
                UnlimitedEnergyData data = _unlimitedEnergy.First(t => t.Key == source);
                data.AddTime(seconds);
            }

            CheckUnlimitedEnergyTimer();

            _saveManager.Save();
            OnUnlimitedEnergyStatusChanged(new EventArgsGeneric<bool>(UnlimitedEnergyStatus));
        }

        /// <summary>
        /// Saves and raises the status event even when the source has no entry.
        /// </summary>
        public void RemoveUnlimitedEnergy(string source)
        {
            if (_unlimitedEnergy.Any(kvp => kvp.Key == source))
            {
                _unlimitedEnergy.Remove(_unlimitedEnergy.First(kvp => kvp.Key == source));
            }

            _saveManager.Save();
            OnUnlimitedEnergyStatusChanged(new EventArgsGeneric<bool>(UnlimitedEnergyStatus));
        }

        public void AddUnlimitedEnergyTime(string source, long seconds)
        {
            AddUnlimitedEnergy(source, seconds);
        }

        /// <summary>
        /// Returns null when the source has no entry, which differs from an entry whose status is
        /// false.
        /// </summary>
        public bool? GetUnlimitedEnergyStatus(string source)
        {
            if (_unlimitedEnergy.Any(d => d.Key == source))
                return _unlimitedEnergy.First(d => d.Key == source).Status;

            return null;
        }

        protected void OnTimerChanged(TimeSpan timer)
        {
            TimerChanged?.Invoke(this, new EventArgsGeneric<TimeSpan>(timer));
        }

        protected void OnUnlimitedEnergyTimerChanged()
        {
            UnlimitedEnergyTimerChanged?.Invoke(this, EventArgs.Empty);
        }

        private int TimeToNextEnergy
        {
            get
            {
                if (_accumulationStartTime == 0)
                    return 0;
                // For example, a start of 1000, an accumulation time of 300 and a current time of
                // 1100 give 1000 + 300 - 1100 + 1 = 201 seconds.
                return _accumulationStartTime + _configs.EnergyAccumulationTime - CurrentTime + 1;
            }
        }

        /// <summary>
        /// Server time in whole UTC seconds, truncated to an int.
        /// </summary>
        private int CurrentTime => (int)Utils.TotalUtcSeconds(_serverTimeLoader.CurrentTime);

        protected virtual void OnUnlimitedEnergyStatusChanged(EventArgsGeneric<bool> e)
        {
            UnlimitedEnergyStatusChanged?.Invoke(this, e);
        }

        public bool CanAddReward(CurrencyItem currencyItem)
        {
            // Accepted only when the currency's description names this manager as its check type.
            CurrencyDescription currencyDescriptionItem = _currencyConfig.GetCurrencyDescription(currencyItem.CurrencyType.Type);
            return currencyDescriptionItem.CheckType == CurrencyCheckType.EnergiesManager;
        }

        public void AddReward(CurrencyItem currencyItem, string source = "")
        {
            if (!CanAddReward(currencyItem))
                return;

            // An empty source falls back to the default source, so the unlimited-energy entry
            // always has a key.
            if(string.IsNullOrEmpty(source))
                source = CurrencyDiffMetaData.Default.Source;

            // Only the unlimited-seconds currency has an effect here; other accepted currencies
            // are ignored.
            if (currencyItem.CurrencyType == _rewardUnlimitedSecondsType)
                AddUnlimitedEnergyTime(source, currencyItem.Amount);
        }

        protected virtual void OnEnabledStateChanged()
        {
            EnabledStateChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
