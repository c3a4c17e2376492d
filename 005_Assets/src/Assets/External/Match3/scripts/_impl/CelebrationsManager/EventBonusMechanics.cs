/*
 * Counts completed Main or Random chain levels, and on every third one activates a timed bonus
 * level chain kept in a BonusLevelInfoHolder. While the mechanic is enabled, that chain is
 * attached to the level info holder through a BonusLevelChainAdapter. The counter and a "given"
 * marker are read from the data repository on state update and written back before each save; the
 * keys, config path and holder names come from the constructor. On each level load it records
 * whether the level belongs to the bonus chain and, while enabled, sets an extra currency reward
 * that depends on the level type. During a bonus game the holder's timer runs, and the retry
 * button turns off once the holder reports it is inactive.
 */
using System;
using System.Collections.Generic;
using Assets.External.Match3.scripts._api.Celebrations;
using Common;
using Match3;
using Match3Museum;
using GameResultType = Match3.GameResultType;

namespace Assets.External.Match3.scripts._impl.CelebrationsManager
{
    public class EventBonusMechanics : IEventMechanics, IActivatedM3Mechanics
    {
        /// <summary>
        /// With 3, the counter values 0, 3, 6 and so on are the ones that can activate a bonus
        /// level.
        /// </summary>
        private const int BONUS_LEVELS_FREQUENCY = 3;
        private readonly IMatch3LevelManager _levelManager;
        private readonly IPlayerWallet _playerWallet;
        private readonly ISaveManager _saveManager;
        private readonly IGameInitializator _gameInitializator;


        private readonly ILevelInfoHolder _levelInfoHolder;
        private readonly IBonusLevelInfoHolder _bonusLevelInfoHolder;
        private readonly ILevelDownloadingManager _downloadingManager;
        private readonly IMatch3ButtonsMediator _matchButtonsMediator;
        private readonly IM3Reward _m3Reward;
        private readonly ILevelChainAdapter _levelChainAdapter;
        private readonly IPlayerProgress _playerProgress;
        private readonly IPoolManager _poolManager;
        private readonly string _rewardName;
        
        private readonly IBonusMechanicsConfig _bonusMechanicsConfig;
        private readonly ILevelConfig _levelConfig;

        private readonly string _bonusLevelCounterVariableName;
        private readonly string _bonusLevelCounterGivenName;

        public event EventHandler<EventArgsGeneric<int>> BonusLevelCounterChanged;

        private int _bonusLevelCounter;
        /// <summary>
        /// Set to one more than the counter value at which the last bonus was granted, so the same
        /// counter value cannot grant a bonus twice.
        /// </summary>
        private int _bonusLevelGiven;
        private bool _isBonusLevel;

        public EventBonusMechanics(
            IPoolManager poolManager, IMatch3ObjectivesManager match3ObjectivesManager, IPlayerWallet playerWallet,
            IMatch3LevelManager levelManager, ISaveManager saveManager, IGameInitializator gameInitializator,
            ILevelInfoHolder levelInfoHolder, ILevelDownloadingManager downloadingManager,
            IMatch3ButtonsMediator matchButtonsMediator, IM3Reward m3Reward, IPlayerProgress playerProgress,
            ILevelConfig levelConfig, string bonusMechanicsPath, string bonusLevelInfoHolderName,
            string bonusLevelInfoHolderPrefix, LevelChainType chainType, string bonusLevelCounterVariableName, string bonusLevelCounterGivenName, string rewardName)
        {
            _poolManager = poolManager;
            _playerWallet = playerWallet;
            _levelManager = levelManager;
            _saveManager = saveManager;
            _gameInitializator = gameInitializator;
            _levelInfoHolder = levelInfoHolder;
            _bonusLevelCounterGivenName = bonusLevelCounterGivenName;
            _bonusLevelCounterVariableName = bonusLevelCounterVariableName;
            _rewardName = rewardName;

            _bonusMechanicsConfig = UnityEngine.Resources.Load<BonusMechanicsConfig>(bonusMechanicsPath);

            // The holder is built here from the config and the chain type, and it exists even
            // while the mechanic is disabled.
            _bonusLevelInfoHolder = _poolManager.Create<BonusLevelInfoHolder>(bonusLevelInfoHolderName, bonusLevelInfoHolderPrefix, _bonusMechanicsConfig, chainType);
            _downloadingManager = downloadingManager;
            _matchButtonsMediator = matchButtonsMediator;
            _m3Reward = m3Reward;
            _playerProgress = playerProgress;
            _levelConfig = levelConfig;

            _levelChainAdapter = new BonusLevelChainAdapter(_bonusLevelInfoHolder, this);

            _gameInitializator.UpdateGameStateFromRepositoryOrder1 += HandleUpdateState;
            _saveManager.BeforeSavingToRepository += HandleBeforeSaving;
            _levelManager.MetaGameStarted += DoOnMetaGameStarted;
            _downloadingManager.BeforeLevelLoaded += DoOnLevelLoaded;
        }

        private void HandleBeforeSaving(object sender, EventArgsGeneric<IDataRepository> e)
        {
            e.SomeObject.Put(_bonusLevelCounterVariableName, _bonusLevelCounter);
            e.SomeObject.Put(_bonusLevelCounterGivenName, _bonusLevelGiven);
        }

        private void HandleUpdateState(object sender, EventArgsGeneric<IDataRepository> e)
        {
            // Missing keys default to 0, so with a fresh save both values are 0 and the first
            // Enable activates a bonus at once.
            _bonusLevelCounter = e.SomeObject.Get(_bonusLevelCounterVariableName, 0);
            _bonusLevelGiven = e.SomeObject.Get(_bonusLevelCounterGivenName, 0);
            OnBonusLevelCounterChanged(new EventArgsGeneric<int>(_bonusLevelCounter));
        }

        private bool IsEnabled { get; set; }

        public void Enable()
        {
            // Repeated calls return early, so the chain adapter is never added to the level info
            // holder twice.
            if (IsEnabled)
            {
                return;
            }
            IsEnabled = true;
            _levelInfoHolder.AddLevelChain(_levelChainAdapter);
            _bonusLevelInfoHolder.Init();
            // Enabling runs the same check as a completed level, but passes 1 as the level
            // argument, whereas CompleteLevel passes null.
            CheckIfNeedToAddBonusLevel(1);
        }

        private void DoOnMetaGameStarted(object sender, EventArgs e)
        {
            // Retry is allowed on any normal level; on a bonus level it is allowed only while the
            // holder is active.
            _matchButtonsMediator.RetryButtonState = !_isBonusLevel || _bonusLevelInfoHolder.IsActive;
            if (_isBonusLevel)
            {
                _bonusLevelInfoHolder.StartTimer();
            }
            // Subscribed at every game start and removed in DoOnBeforeMetaGameFinished, so state
            // changes matter only during a game.
            _bonusLevelInfoHolder.StateChanged += HandleStateChanged;
            _levelManager.BeforeMetaGameFinished += DoOnBeforeMetaGameFinished;
            
        }

        private void HandleStateChanged(object sender, EventArgsGeneric<bool> e)
        {
            if (_isBonusLevel && !e.SomeObject)
            {
                _matchButtonsMediator.RetryButtonState = false;
            }
        }

        private void CheckIfNeedToAddBonusLevel(int? level = null)
        {
            // Example: with counter 3 and given 0, 0 <= 3 and 3 % 3 == 0, so given becomes 4 and
            // the bonus activates. Checking again at counter 3 fails because 4 <= 3 is false. At
            // counter 6 the test 4 <= 6 passes, so a bonus activates and given becomes 7.
            if (_bonusLevelGiven <= _bonusLevelCounter && _bonusLevelCounter % BONUS_LEVELS_FREQUENCY == 0)
            {
                _bonusLevelGiven = _bonusLevelCounter + 1;
                _bonusLevelInfoHolder.Activate(_bonusMechanicsConfig.BonusLevelTime, level);
            }
        }

        private void DoOnLevelLoaded(object sender, EventArgsGeneric<Dictionary<string, object>, string, LevelChainType> e)
        {
            if (e.Object3 == _bonusLevelInfoHolder.LevelChainType)
            {
                _isBonusLevel = true;
            }
            else
            {
                _isBonusLevel = false;
            }

            if (IsEnabled)
            {
                // Starts as an empty pack, so a level from any other chain clears the extra reward
                // left by a previous level.
                CurrencyPack additionalPack = new CurrencyPack();
                if (_isBonusLevel)
                {
                    additionalPack = _bonusMechanicsConfig.GetCurrencyPack(_levelConfig.IsHardLevel ? LevelType.EventHard : LevelType.Event);
                }
                else if (_levelInfoHolder.LevelChainType == LevelChainType.Main || _levelInfoHolder.LevelChainType == LevelChainType.Random)
                {
                    additionalPack = _bonusMechanicsConfig.GetCurrencyPack(_levelConfig.IsHardLevel ? LevelType.MainHard : LevelType.Main); 
                }
                
                _m3Reward.SetAdditionalReward(_rewardName, additionalPack);
            }
        }

        public void CompleteLevel(LevelChainType chainType, int level)
        {
            if (chainType == _bonusLevelInfoHolder.LevelChainType)
            {
                _playerProgress.PlayerLevel = _playerProgress.PlayerLevel;
                // Finishing a bonus level completes and deactivates the holder without touching
                // the counter.
                _bonusLevelInfoHolder.Complete();
                _bonusLevelInfoHolder.Deactivate();
            }
            else if (chainType == LevelChainType.Main || chainType == LevelChainType.Random)
            {
                // Only Main and Random completions advance the counter. Listeners are notified,
                // activation is checked, and the result is saved straight away.
                _bonusLevelCounter++;
                OnBonusLevelCounterChanged(new EventArgsGeneric<int>(_bonusLevelCounter));
                CheckIfNeedToAddBonusLevel();
                _saveManager.Save(false, false);
            }

        }

        public void Disable()
        {
            // Clears the extra reward and detaches the chain, but keeps both counters; Reset is
            // the method that zeroes them.
            IsEnabled = false;
            _m3Reward.SetAdditionalReward(_rewardName, new CurrencyPack());
            _bonusLevelInfoHolder.Deactivate();
            _levelInfoHolder.RemoveLevelChain(_levelChainAdapter);
        }

        public void Reset()
        {
            // With both values back at 0, the next Enable passes the activation check and grants a
            // bonus immediately.
            _bonusLevelCounter = 0;
            _bonusLevelGiven = 0;
            IsEnabled = false;
            _m3Reward.SetAdditionalReward(_rewardName, new CurrencyPack());
            _bonusLevelInfoHolder.Reset();
        }

        /// <summary>
        /// Example: a counter of 4 gives 3 - 1 = 2, and a counter of 6 gives 3 - 0 = 3, so the
        /// result is always between 1 and 3.
        /// </summary>
        public int LevelsLeftToActivateBonus => BONUS_LEVELS_FREQUENCY - _bonusLevelCounter % BONUS_LEVELS_FREQUENCY;

        public LevelChainType LevelChainType => _bonusLevelInfoHolder.LevelChainType;

        private void DoOnBeforeMetaGameFinished(object sender, EventArgsGeneric<GameResultType, bool> e)
        {
            _levelManager.BeforeMetaGameFinished -= DoOnBeforeMetaGameFinished;
            _bonusLevelInfoHolder.StateChanged -= HandleStateChanged;
        }

        protected virtual void OnBonusLevelCounterChanged(EventArgsGeneric<int> e)
        {
            BonusLevelCounterChanged?.Invoke(this, e);
        }

    }
}
