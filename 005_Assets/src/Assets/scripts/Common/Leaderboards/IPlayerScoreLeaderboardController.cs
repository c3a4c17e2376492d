/*
 * Disposable score holder bound to one leaderboard uid. It pushes and pops named counters, with
 * PopCounter returning an int, and raises ScoreChanged with the score.
 */
using Common;
using System;

namespace Assets.scripts.Common.Leaderboards
{
    public interface IPlayerScoreLeaderboardController : IDisposable
    {
        event EventHandler<EventArgsGeneric<int>> ScoreChanged;

        int Score { get; }

        string LeaderboardUid { get; } 

        void PushCounter(string counterName);

        int PopCounter(string counterName);
    }
}
