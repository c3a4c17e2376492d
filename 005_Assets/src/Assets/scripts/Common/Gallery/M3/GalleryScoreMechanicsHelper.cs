/*
 * Decides, when asked at the start of a game, which kind of gallery score a win would give and how
 * many points it is worth, along with the prize one more loss would leave. The level chain type
 * and the first-pass flag choose the score type, and the losing streak for the current chain
 * lowers the prize. Enable and Disable only toggle a flag that CalculatePrize reads. The
 * properties keep the last calculated values until CalculatePrize runs again.
 */
using Common;
using Match3;
using Match3Museum;
using UnityEngine;

namespace Assets.scripts.Common.Gallery.M3
{
    public class GalleryScoreMechanicsHelper : IGalleryScoreMechanicsHelper
    {
        private readonly ILevelDownloadingManager _levelDownloadingManager;
        private readonly ILevelLosingStreakManager _levelLosingStreakManager;
        private readonly ILevelInfoHolder _levelInfoHolder;

        private bool _isEnabled;

        public GalleryScoreMechanicsHelper(ILevelDownloadingManager levelDownloadingManager,
            ILevelLosingStreakManager levelLosingStreakManager, ILevelInfoHolder levelInfoHolder)
        {
            _levelDownloadingManager = levelDownloadingManager;
            _levelLosingStreakManager = levelLosingStreakManager;
            _levelInfoHolder = levelInfoHolder;
        }

        public void Enable()
        {
            _isEnabled = true;
        }

        public void Disable()
        {
            _isEnabled = false;
        }

        public int CurrentPrize { get; private set; }
        public int NextPrize { get; private set; }
        public GalleryScoreTypes ScoreType { get; private set; }

        public void CalculatePrize()
        {
            // While disabled, every value is reset, so callers see no prize and an Unknown score
            // type.
            if (!_isEnabled)
            {
                CurrentPrize = 0;
                NextPrize = 0;
                ScoreType = GalleryScoreTypes.Unknown;
                return;
            }

            if (_levelDownloadingManager.ChainType == LevelChainType.GalleryCompleteRandom)
            {
                ScoreType = GalleryScoreTypes.Common;
                // Example: a losing streak of 1 gives max(1, 3 - 1) = 2 with NextPrize 1; a streak
                // of 2 or more gives 1 for both.
                CurrentPrize = Mathf.Max(1,
                    3 - _levelLosingStreakManager.GetLosingStreak(_levelDownloadingManager.ChainType));
                // NextPrize equals what the same formula gives for a streak one higher, because
                // both values are clamped at 1.
                NextPrize = Mathf.Max(1, CurrentPrize - 1);
            }
            else if (_levelInfoHolder.IsFirstPass)
            {
                ScoreType = GalleryScoreTypes.Floor;
                // Example: streak 0 gives 5 with NextPrize 4; a streak of 4 or more is clamped to
                // 1 for both.
                CurrentPrize = Mathf.Max(1,
                    5 - _levelLosingStreakManager.GetLosingStreak(_levelDownloadingManager.ChainType));
                NextPrize = Mathf.Max(1, CurrentPrize - 1);
            }
            else
            {
                // Replays that are neither random-chain games nor first passes get a fixed prize
                // of 1, whatever the streak.
                ScoreType = GalleryScoreTypes.Extra;
                CurrentPrize = 1;
                NextPrize = 1;
            }
        }
    }
}
