/*
 * Pushes and pops named counters and reads scores, each keyed by a leaderboard uid, and raises
 * Changed.
 */
using System;

namespace Assets.scripts.Common.Leaderboards
{
    public interface IPlayerScoreLeaderboardSetter
    {
        event EventHandler Changed;
        void PushCounter(string uid, string counterName);
        int PopCounter(string uid, string counterName);
        int GetScore(string uid);
    }
}
