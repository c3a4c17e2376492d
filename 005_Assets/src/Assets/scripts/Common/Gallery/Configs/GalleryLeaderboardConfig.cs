/*
 * Exposes league and reward tables for the gallery leaderboard, and looks up a league by id or a
 * reward by league and place.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.scripts.Common.Gallery.Configs
{
	[CreateAssetMenu(
		fileName = "Gallery_leaderboard_config",
		menuName = "Configs/Gallery_leaderboard_config",
		order = 5)]
	public class GalleryLeaderboardConfig : ScriptableObject, IGalleryLeaderboardConfig
	{
		[SerializeField]
		private List<GalleryLeaderboardLeagueInfo> _leagueInfoList = new List<GalleryLeaderboardLeagueInfo>();
		[SerializeField]
		private List<GalleryRewardInfo> _rewardsInfoList = new List<GalleryRewardInfo>();

		/// <summary>
		/// Returns the serialized list itself rather than a copy, so edits made by a caller change
		/// the data seen by every reader of this asset.
		/// </summary>
		public List<GalleryLeaderboardLeagueInfo> LeagueInfoList
		{
			get { return _leagueInfoList; }
		}

		public List<GalleryRewardInfo> RewardsInfoList
		{
			get { return _rewardsInfoList; }
		}

		public GalleryLeaderboardLeagueInfo GetLeagueById(int id)
		{
			return _leagueInfoList
				.FirstOrDefault(t => t.Id == id);
		}

		/// <summary>
		/// Both league id and place must match; the first such entry wins, and an unmatched pair
		/// yields the default value rather than an exception.
		/// </summary>
		public GalleryRewardInfo GetRewardByLeague(int galleryLeague, int place)
		{
			return _rewardsInfoList
				.FirstOrDefault(t => t.LeagueId == galleryLeague && t.Place == place);
		}
	}
}
