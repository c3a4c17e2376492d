/*
 * A serializable config entry, editable in the Unity inspector, that ties a league id and a
 * finishing place to a list of rewards. The leaderboard window controller looks these entries up
 * by league and place, both to show reward tips and to grant prizes.
 */
using System;
using System.Collections.Generic;
using Assets.scripts.Common.Leaderboards;
using Match3;
using UnityEngine;

namespace Assets.scripts.Common.Gallery.Configs
{
    [Serializable]
    public class GalleryRewardInfo
    {
        [SerializeField, Header("LeagueId")]
        private int _leagueId;

        [SerializeField, Header("Place")]
        private int _place;

        [SerializeField, Header("Reward")]
        private List<CelebrationRewardInfo> _rewardInfoList = new List<CelebrationRewardInfo>();

        public int LeagueId => _leagueId;
        public int Place => _place;
        public List<CelebrationRewardInfo> RewardInfoList => _rewardInfoList;
        /// <summary>
        /// Turns the place into a reward tier: places 1, 2 and 3 give First, Second and Third, and
        /// any other positive place gives Top10 (for example 7, or 50, since there is no upper
        /// bound). Zero or a negative place gives Empty.
        /// </summary>
        public LeaderboardRewardType LeaderboardRewardTypeType =>
            _place == 1 ? LeaderboardRewardType.First :
            _place == 2 ? LeaderboardRewardType.Second :
            _place == 3 ? LeaderboardRewardType.Third :
            _place > 0 ? LeaderboardRewardType.Top10 : LeaderboardRewardType.Empty;
    }
}
