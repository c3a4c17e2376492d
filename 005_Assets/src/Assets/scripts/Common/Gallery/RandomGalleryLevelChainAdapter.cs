/*
 * Drives the random replay chain of a gallery floor after its main chain is finished. LevelNumber
 * is the stored random level. ValidateLevelNumber rolls it within 1..LevelsCount whenever it is 0
 * or a new roll is flagged. Completing a level of this chain sets that flag, so the next
 * validation picks again. The displayed label comes from the localization key "random_level"
 * instead of a number.
 */
using System;
using System.Collections.Generic;
using Common;
using LocalizationSystem;
using Match3Museum;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Assets.scripts.Common.Gallery
{
    public class RandomGalleryLevelChainAdapter : BaseGalleryLevelChainAdapter
    {
        private readonly ILocalizationManager _localizationManager;
        private readonly GalleryFloorLevelsData _data;

        public RandomGalleryLevelChainAdapter(GalleryFloorLevelsData data, IGalleryFloorLevelsPlayerData playerData,
            IGalleryFloorHolder floorHolder, ILocalizationManager localizationManager, string levelChainTypeString)
            : base(playerData, floorHolder, levelChainTypeString)
        {
            _localizationManager = localizationManager;
            _data = data;
            NarrativeReward = new CurrencyItem(CurrencyItemType.Unknown, 0);
        }

        /// <summary>
        /// Mirrors the main adapter's test: the chain is active only once PlayerLevel exceeds
        /// LevelsCount and the player is on this floor.
        /// </summary>
        public override bool IsActive { get { return _playerData.PlayerLevel > _data.LevelsCount && 
            _floorHolder.CurrentFloor == _playerData.Floor; } }
        public override LevelChainType LevelChainType { get { return _data.RandomLevelChainType;} }

        public override List<string> GetNextLevelsNames(int levelsCountToCache)
        {
            // Returns null rather than a list, so callers must check the result before caching.
            return null;
        }

        public override string DisplayedLevelString
        {
            get { return _localizationManager.GetValue("random_level"); }
        }

        protected override string GetLevelName(int number)
        {
            return _data.LevelsPrefix + number.ToString().PadLeft(4, '0');
        }

        public override string FullLevelNumber
        {
            get { return LevelNumber.ToString(); }
        }

        public override void ValidateLevelNumber()
        {
            if (_playerData.PlayerRandomLevel == 0 || _playerData.IsPlayerRandomLevelGenerationNeeded)
            {
                // Integer Random.Range excludes its upper bound, so 0..LevelsCount-1 plus one
                // gives 1..LevelsCount, which is 1 to 20 with 20 levels. Clearing the flag keeps
                // the same level across later validations.
                _playerData.PlayerRandomLevel = Random.Range(0, _data.LevelsCount) + 1;
                _playerData.IsPlayerRandomLevelGenerationNeeded = false;
            }
        }
 
        public override void CompleteLevel(LevelChainType chainType, int level)
        {
            base.CompleteLevel(chainType, level);
            if (chainType == LevelChainType)
            {
                // The flag defers the new roll to the next ValidateLevelNumber call; the random
                // level itself is not changed here.
                _playerData.IsPlayerRandomLevelGenerationNeeded = true;
                _playerData.PlayerLevel = _playerData.PlayerLevel;
            }
        }
        public override int LevelNumber { get { return _playerData.PlayerRandomLevel; } }
        public override bool IsFirstPass { get { return false; } }
    }
}
