/*
 * Carries the leaderboard id, league number and place for a reward-added event; all three are set
 * once in the constructor and are read-only afterwards.
 */
using System;

namespace Assets.scripts.Common.Leaderboards
{
	public class RewardAddedEventArgs : EventArgs
	{
		public RewardAddedEventArgs(string leaderboardId, int league, int place)
		{
			_leaderboardId = leaderboardId;
			_league = league;
			_place = place;
		}

		public string LeaderboardId
		{
			get { return _leaderboardId; }
		}

		public int League
		{
			get { return _league; }
		}

		public int Place
		{
			get { return _place; }
		}

		private string _leaderboardId;
		private int _league;
		private int _place;
	}
}
