/*
 * Keeps rewards per leaderboard id and league. AddReward also takes a place, while ConsumeReward
 * and HasReward work by league; RewardAdded and Changed report updates.
 */
using System;
using System.Collections.Generic;

namespace Assets.scripts.Common.Leaderboards
{
    public interface ILeaderboardRewardsController
    {
        event EventHandler<RewardAddedEventArgs> RewardAdded;
        event EventHandler Changed;

        IEnumerable<LeaderboardPlayerRewardData> GetAvailableRewards(string leaderboardId);
        void ConsumeReward(string leaderboardId, int league);
        void AddReward(string leaderboardId, int league, int place);
        bool HasReward(string leaderboardId, int league);
    }
}
