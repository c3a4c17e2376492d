/*
 * Turns leaderboard changes into leaderboard rewards. On every Changed event it walks all
 * leaderboard uids and takes the league as Level - 1. When that league is positive and the
 * previous group place is non-negative, it asks the rewards controller to add a reward for that
 * uid, league and place, unless one is already recorded.
 */
using System;
using Common;
using JetBrains.Annotations;

namespace Assets.scripts.Common.Leaderboards
{
    public class LeaderboardPlayerRewardsController : ILeaderboardPlayerRewardsController
    {
        private ILeaderboardRewardsController _leaderboardRewardsController;
        private ILeaderboardsController _leaderboardsController;

        public LeaderboardPlayerRewardsController([NotNull] ILeaderboardRewardsController leaderboardRewardsController,
            [NotNull] ILeaderboardsController leaderboardsController)
        {
            _leaderboardRewardsController = leaderboardRewardsController;
            _leaderboardsController = leaderboardsController;

            _leaderboardsController.Changed += HandleLeaderboardsChanged;
        }

        private void HandleLeaderboardsChanged(object sender, EventArgs e)
        {
            foreach (string leaderboardUid in _leaderboardsController.Leaderboards)
            {
                // Example: with Level 3 the league is 2, and with PrevGroupPlace 0 a reward (uid,
                // 2, 0) is added. With Level 1 the league is 0 and nothing is granted.
                LeaderboardData data = _leaderboardsController.GetLeaderboardData(leaderboardUid);
                //проверяем на последнюю группу в прошлый раз, потому что там рейтинговая схема.
                int curLeague = data.Level - 1;
                //если лига положительная
                if (curLeague > 0)
                {
                    //если есть место в прошлой группе — отдать награду, если она ещё не была за это выдана
                    if (data.PrevGroupPlace >= 0)
                    {
                        // AddReward makes the same check. Together they ensure that repeated
                        // Changed events grant at most one reward per uid and league, keeping the
                        // first place seen.
                        if (!_leaderboardRewardsController.HasReward(leaderboardUid, curLeague))
                        {
                            _leaderboardRewardsController.AddReward(leaderboardUid, curLeague, data.PrevGroupPlace);
                        }
                    }
                }
            }
        }
    }
}
