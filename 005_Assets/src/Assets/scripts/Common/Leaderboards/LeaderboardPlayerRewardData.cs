/*
 * A stored record of a leaderboard reward the player earned: its league, its place, its
 * leaderboard id and whether it has been consumed. Serialize writes the four fields under fixed
 * keys, and DeSerialize reads them back under the same keys, so the key strings must match in both
 * methods.
 */
using Match3Museum;

namespace Assets.scripts.Common.Leaderboards
{
    public class LeaderboardPlayerRewardData : ISerializableToRepository
    {
        private int _league;
        private int _place;
        private string _leaderboardId;
        private bool _isConsumed;

        /// <summary>
        /// The parameterless constructor leaves every field at its default until DeSerialize fills
        /// it in.
        /// </summary>
        public LeaderboardPlayerRewardData()
        {
        }

        public LeaderboardPlayerRewardData(int league, int place, string leaderboardId, bool isConsumed)
        {
            _league = league;
            _place = place;
            _leaderboardId = leaderboardId;
            _isConsumed = isConsumed;
        }

        public void Serialize(IDataRepository rep)
        {
            rep.Put("league", _league);
            rep.Put("place", _place);
            rep.Put("leaderboardId", _leaderboardId);
            rep.Put("isConsumed", _isConsumed);
        }

        public int League => _league;
        public int Place => _place;
        public string LeaderboardId => _leaderboardId;
        public bool IsConsumed => _isConsumed;

        /// <summary>
        /// Missing keys fall back to 0, an empty string or false instead of failing, so this method
        /// always reports success.
        /// </summary>
        public bool DeSerialize(IDataRepository dic)
        {
            _league = dic.Get("league", 0);
            _place = dic.Get("place", 0);
            _leaderboardId = dic.Get("leaderboardId", string.Empty);
            _isConsumed = dic.Get("isConsumed", false);

            return true;
        }
    }
}
