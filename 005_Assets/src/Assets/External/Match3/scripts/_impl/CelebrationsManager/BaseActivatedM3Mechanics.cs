/*
 * When enabled, gives a bonus currency pack as an extra match-3 reward on Main and Random chain
 * levels, and adds an external give-up item while such a level's meta game runs. Each level load,
 * before the level is loaded, decides whether the level qualifies and picks the pack by hard or
 * usual level type from a config loaded from Resources. The meta-game start and finish handlers
 * then add and remove the give-up item based on that decision. Enable only sets a flag, so it
 * takes effect at the next level load, while Disable clears the reward at once.
 */
using System;
using System.Collections.Generic;
using Common;
using Match3;
using UnityEngine;
using Object = UnityEngine.Object;
using Match3Museum;
using Assets.External.Match3.scripts._api.Celebrations;

namespace Assets.External.Match3.scripts._impl.CelebrationsManager
{
    public class BaseActivatedM3Mechanics : IActivatedM3Mechanics
    {
        private readonly IBonusMechanicsConfig _bonusMechanicsConfig;
        private readonly ILevelConfig _levelConfig;
        private readonly IM3Reward _m3Reward;
        private readonly IMatch3LevelManager _match3LevelManager;
        private readonly IOutOfMovesHelper _outOfMovesHelper;
        private readonly string _rewardName;
        private readonly ILevelInfoHolder _levelInfoHolder;
        
        /// <summary>
        /// Recomputed on every level load and left false while disabled, so the meta-game handlers
        /// then do nothing.
        /// </summary>
        private bool _isAppropriateLevel;
        
        private bool IsEnabled { get; set; }

        public BaseActivatedM3Mechanics(ILevelConfig levelConfig, IM3Reward m3Reward, ILevelDownloadingManager downloadingManager, 
                ILevelInfoHolder levelInfoHolder, IMatch3LevelManager levelManager, IOutOfMovesHelper outOfMovesHelper, string mechanicsConfigPath, string rewardName)
        {
            _bonusMechanicsConfig = Resources.Load<BonusMechanicsConfig>(mechanicsConfigPath);
            _levelConfig = levelConfig;
            _m3Reward = m3Reward;
            downloadingManager.BeforeLevelLoaded += DoOnLevelLoaded;
            _rewardName = rewardName;
            _levelInfoHolder = levelInfoHolder;
            _match3LevelManager = levelManager;
            _outOfMovesHelper = outOfMovesHelper;
            
            _match3LevelManager.MetaGameStarted += HandleMetaGameStarted;
            _match3LevelManager.BeforeMetaGameFinished += HandleMetaGameFinished;
        }

        private void HandleMetaGameFinished(object sender, EventArgsGeneric<GameResultType, bool> e)
        {
            if (_isAppropriateLevel)
            {
                _outOfMovesHelper.RemoveExternalGiveUpItem(DontGiveUpType.Valentine2019);
            }
        }

        private void HandleMetaGameStarted(object sender, EventArgs e)
        {
            if (_isAppropriateLevel)
            {
                _outOfMovesHelper.AddExternalGiveUpItem(DontGiveUpType.Valentine2019);
            }
        }

        private void DoOnLevelLoaded(object sender, EventArgsGeneric<Dictionary<string, object>, string, LevelChainType> e)
        {
            // Cleared first so a qualifying previous level does not carry over to this one.
            _isAppropriateLevel = false;
            if (IsEnabled)
            {
                // Non-qualifying chains keep this empty pack, which replaces any bonus set for an
                // earlier level.
                CurrencyPack bonusPack = new CurrencyPack();
                
                if (_levelInfoHolder.LevelChainType == LevelChainType.Main || _levelInfoHolder.LevelChainType == LevelChainType.Random)
                {
                    _isAppropriateLevel = true;
                    bonusPack = _bonusMechanicsConfig.GetCurrencyPack(_levelConfig.IsHardLevel
                        ? LevelType.HARD
                        : LevelType.USUAL);
                }
                
                // Written on every load while enabled, overwriting the previous pack stored under
                // the same reward name.
                _m3Reward.SetAdditionalReward(this._rewardName, bonusPack);
            }
        }

        public void Enable()
        {
            if (IsEnabled)
                return;
            IsEnabled = true;
        }

        public void Disable()
        {
            IsEnabled = false;
            _m3Reward.SetAdditionalReward(this._rewardName, new CurrencyPack());
        }

        public void Reset()
        {
            
        }
    }
}
