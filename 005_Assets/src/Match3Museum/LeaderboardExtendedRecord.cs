/*
 * Pairs a leaderboard row with the reward type for its place; both values are fixed when the
 * record is built.
 */
using Assets.scripts.Common.Gallery.Configs;
using Assets.scripts.Common.Leaderboards;

namespace Match3Museum
{
    /// <summary>
    /// A leaderboard row with the prize type of its place.
    /// </summary>
    public class LeaderboardExtendedRecord
    {
        /// <summary>
        /// Stores both arguments without checking them, so a null record is kept as given.
        /// </summary>
        public LeaderboardExtendedRecord(LeaderboardRecord leaderboardRecord, LeaderboardRewardType leaderboardRewardType)
        {
            LeaderboardRecord = leaderboardRecord;
            LeaderboardRewardType = leaderboardRewardType;
        }

        public LeaderboardRecord LeaderboardRecord { get; private set; }

        public LeaderboardRewardType LeaderboardRewardType { get; private set; }
    }
}
