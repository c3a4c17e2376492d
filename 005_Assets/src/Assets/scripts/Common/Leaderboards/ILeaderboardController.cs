/*
 * Repository-serializable leaderboard client with a Uid. The player joins by name and sets a
 * score, and LeaderboardData is read back. UpdateLeaderboardAsync is paired with
 * IsUpdateInProgress and UpdateInProgressStateChanged, and Reset clears the state.
 */
using Common;
using Match3Museum;
using System;

namespace Assets.scripts.Common.Leaderboards
{
    public interface ILeaderboardController : ISerializableToRepository
    {
        event EventHandler UpdateInProgressStateChanged;
        event EventHandler Changed;

        string Uid { get; }

        LeaderboardData GetLeaderboardData();
        bool IsUpdateInProgress { get; }
        bool IsJoined { get; }
        bool Join(string playerName);
        void UpdateLeaderboardAsync();
        void SetPlayerScore(int score);

        void Reset();
    }
}
