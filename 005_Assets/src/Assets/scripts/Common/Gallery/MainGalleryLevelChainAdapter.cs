/*
 * Drives the main, ordered level chain of a gallery floor. The chain is active while the player's
 * main level is within the floor's LevelsCount and the player is on that floor. Completing a level
 * of its own chain type advances PlayerLevel by one. Once PlayerLevel passes LevelsCount, this
 * adapter turns inactive and the random chain adapter's IsActive becomes true.
 */
using Common;
using Match3Museum;
using System.Collections.Generic;

namespace Assets.scripts.Common.Gallery
{
    public class MainGalleryLevelChainAdapter : BaseGalleryLevelChainAdapter
    {
        protected readonly GalleryFloorLevelsData _data;

        public MainGalleryLevelChainAdapter(GalleryFloorLevelsData data, IGalleryFloorLevelsPlayerData playerData,
            IGalleryFloorHolder floorHolder, string levelChainTypeString)
            : base(playerData, floorHolder, levelChainTypeString)
        {
            NarrativeReward = new CurrencyItem(CurrencyItemType.Dye, 1);
            _data = data;
        }

        public override bool IsActive { get { return _playerData.PlayerLevel <= _data.LevelsCount && 
            _floorHolder.CurrentFloor == _playerData.Floor; } }
        public override LevelChainType LevelChainType { get  { return _data.MainLevelChainType;} }
        public override int LevelNumber { get { return _playerData.PlayerLevel; } }

        public override List<string> GetNextLevelsNames(int levelsCountToCache)
        {
            List<string> names = new List<string>();

            // Names the levels that follow the current one and drops any past the chain's end.
            // Example: at level 18 of 20 with 5 to cache, only levels 19 and 20 are returned.
            for (int i = 1; i <= levelsCountToCache; i++)
            {
                int levelId = i + LevelNumber;
                if (levelId <= _data.LevelsCount)
                {
                    names.Add(GetLevelName(levelId));
                }
            }
            return names;
        }

        public override string DisplayedLevelString
        {
            get { return LevelNumber.ToString(); }
        }

        public override void ValidateLevelNumber()
        {
            
        }

        protected override string GetLevelName(int number)
        {
            // The number is zero-padded to four digits after the prefix, so level 7 becomes the
            // prefix plus 0007. Longer numbers are not truncated.
            return _data.LevelsPrefix + number.ToString().PadLeft(4, '0');
        }

        public override string FullLevelNumber
        {
            get { return LevelNumber.ToString(); }
        }

        public override void CompleteLevel(LevelChainType chainType, int level)
        {
            base.CompleteLevel(chainType, level);
            // Only completions of this chain's type advance the main level; other chain types get
            // only the base handling.
            if (chainType == LevelChainType)
            {
                _playerData.PlayerLevel += 1;
            }
        }

        public override bool IsFirstPass { get {return true;}}
    }
}
