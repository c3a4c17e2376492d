/*
 * Serves a random level from a random floor once the whole gallery is finished. IsActive requires
 * three things: each floor's player progress is past that floor's level count, the holder sits on
 * the last floor, and all floors are completed. ValidateLevelNumber rolls a floor and a level into
 * the shared player data. CompleteLevel then marks that data for a new roll, so the next
 * validation picks a fresh level.
 */
using System.Collections.Generic;
using System.Linq;
using Common;
using LocalizationSystem;
using UnityEngine;

namespace Assets.scripts.Common.Gallery
{
    public class RandomCompleteGalleryLevelChainAdapter : BaseGalleryLevelChainAdapter
    {
        private readonly ILocalizationManager _localizationManager;
        private readonly IFloorsProgress _floorsProgress;
        private readonly List<GalleryFloorLevelsData> _levelDatas;
        private readonly List<IGalleryFloorLevelsPlayerData> _playerDatas;

        public RandomCompleteGalleryLevelChainAdapter(List<GalleryFloorLevelsData> levelDatas,
            List<IGalleryFloorLevelsPlayerData> playerDatas, IGalleryFloorLevelsPlayerData playerData,
            IGalleryFloorHolder floorHolder, ILocalizationManager localizationManager,
            IFloorsProgress floorsProgress, string levelChainTypeString)
            : base(playerData, floorHolder, levelChainTypeString)
        {
            _localizationManager = localizationManager;
            _floorsProgress = floorsProgress;
            _levelDatas = levelDatas;
            _playerDatas = playerDatas;
            // Forwarding floor progress changes through OnChanged lets listeners recheck IsActive
            // whenever progress moves.
            _floorsProgress.FloorProgressChanged += HandleFloorProgressChanged;
            NarrativeReward = new CurrencyItem(CurrencyItemType.Unknown, 0);
        }

        private void HandleFloorProgressChanged(object sender, EventArgsGeneric<int, int> e)
        {
            OnChanged();
        }
        public override bool IsActive
        {
            get
            {
                // All returns true for an empty player data list. A player floor with no matching
                // level data makes the whole check false.
                return _playerDatas.All(d =>
                {
                    GalleryFloorLevelsData levelsData =
                        _levelDatas.FirstOrDefault(ld => ld.Floor == d.Floor);
                    return levelsData != null && d.PlayerLevel > levelsData.LevelsCount;
                })
                       && _floorHolder.CurrentFloor == _floorHolder.FloorsCount - 1
                       && _floorsProgress.AreAllFloorsCompleted();
            }
        }

        protected override string GetLevelName(int number)
        {
            string levelsPrefix = GetLevelData() == null ? string.Empty : GetLevelData().LevelsPrefix;

            // Pads to at least four digits without truncating: level 7 gives the prefix plus
            // "0007", and 12345 stays as it is. A floor with no level data uses an empty prefix.
            return levelsPrefix + number.ToString().PadLeft(4, '0');
        }

        private GalleryFloorLevelsData GetLevelData()
        {
            return _levelDatas.FirstOrDefault(l => _playerData.Floor == l.Floor);
        }

        #region Level Chain Adapter

        public override Match3Museum.LevelChainType LevelChainType
        {
            get { return Match3Museum.LevelChainType.GalleryCompleteRandom; }
        }
        
        public override int LevelNumber
        {
            get { return _playerData.PlayerRandomLevel; }
        }

        public override bool IsFirstPass
        {
            get { return false; }
        }

        public override List<string> GetNextLevelsNames(int levelsCountToCache)
        {
            return null;
        }

        public override string DisplayedLevelString
        {
            get { return _localizationManager.GetValue("random_level"); }
        }
        public override string FullLevelNumber
        {
            // The floor is zero-based, so floor 2 with random level 5 reads "3-5".
            get { return (_playerData.Floor + 1) + "-" + LevelNumber ; }
        }
        #endregion

        public override void CompleteLevel(Match3Museum.LevelChainType chainType, int level)
        {
            base.CompleteLevel(chainType, level);

            // Only completions of this chain's own type request a new roll on the next
            // ValidateLevelNumber.
            if (chainType == LevelChainType)
            {
                _playerData.IsPlayerRandomLevelGenerationNeeded = true;

                _playerData.PlayerLevel = _playerData.PlayerLevel;
            }
        }

        public override void ValidateLevelNumber()
        {
            // A stored random level of 0 means no level has been rolled yet.
            if (_playerData.PlayerRandomLevel == 0 || _playerData.IsPlayerRandomLevelGenerationNeeded)
            {
                // Unity's integer Random.Range excludes its maximum, so the floor lands in
                // 0..FloorsCount-1 and the level in 1..LevelsCount; with 20 levels, a raw roll of
                // 19 becomes level 20. The floor is set first because GetLevelData looks up the
                // level data for the newly chosen floor.
                _playerData.Floor = UnityEngine.Random.Range(0, _floorHolder.FloorsCount);

                // When the chosen floor has no level data, the count falls back to 1, which always
                // gives level 1.
                int floorLevelsCount = GetLevelData() == null ? 1 : GetLevelData().LevelsCount;

                _playerData.PlayerRandomLevel = UnityEngine.Random.Range(0, floorLevelsCount) + 1;

                _playerData.IsPlayerRandomLevelGenerationNeeded = false;
            }
        }
        
        public override int Priority
        {
            get { return 4; }
        }
    }
}
