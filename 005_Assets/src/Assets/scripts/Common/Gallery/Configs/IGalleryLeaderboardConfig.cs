/*
 * Defines the reward tiers a leaderboard can name, and a config contract with league and reward
 * lists. The contract looks up a league by id and a reward by league id plus place.
 */
using System.Collections.Generic;

namespace Assets.scripts.Common.Gallery.Configs
{
    public enum LeaderboardRewardType
    {
        Nothing,
        Common,
        Bronze,
        Silver,
        Gold,
        Empty,
        First,
        Second,
        Third,
        Top10
    }

    public interface IGalleryLeaderboardConfig
    {
        List<GalleryLeaderboardLeagueInfo> LeagueInfoList { get; }
        List<GalleryRewardInfo> RewardsInfoList { get; }
        GalleryLeaderboardLeagueInfo GetLeagueById(int id);
        GalleryRewardInfo GetRewardByLeague(int galleryLeagueId, int place);
    }
}
