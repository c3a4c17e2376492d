/*
 * Disposable front for several leaderboards keyed by the id strings in Leaderboards. It offers
 * joining, score setting, asynchronous updates and data reads per id, but one IsUpdateInProgress
 * flag covers them all.
 */
using Common;
using System;

namespace Assets.scripts.Common.Leaderboards
{
    public interface ILeaderboardsController : IDisposable
    {
        event EventHandler Changed;
        event EventHandler UpdateInProgressStateChanged;

        string[] Leaderboards { get; }

        bool IsJoined(string leaderboardId);

        void Join(string leaderboardId, string playerName);

        void SetPlayerScore(string leaderboardId, int score);

        void UpdateLeaderboardAsync(string leaderboardId);

        bool IsUpdateInProgress { get; }

        LeaderboardData GetLeaderboardData(string leaderboardId);
    }
}
