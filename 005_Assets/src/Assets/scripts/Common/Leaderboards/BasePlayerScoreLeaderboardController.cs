/*
 * Holds a leaderboard score and raises ScoreChanged when the value actually changes. Named
 * counters opened with PushCounter add up every score change until PopCounter returns their total
 * and removes them. Subclasses set Score.
 */
using System;
using System.Collections.Generic;
using Common;

namespace Assets.scripts.Common.Leaderboards
{
    public abstract class BasePlayerScoreLeaderboardController
        : IPlayerScoreLeaderboardController, IDisposable
    {
        /// <summary>
        /// Maps a counter name to the score gained since that counter was pushed.
        /// </summary>
        private readonly Dictionary<string, int> _counters = new Dictionary<string, int>();

        private int _score;

        public BasePlayerScoreLeaderboardController(string leaderboardUid)
        {
            LeaderboardUid = leaderboardUid;
        }

        public event EventHandler<EventArgsGeneric<int>> ScoreChanged;

        public int Score
        {
            get { return _score; }
            protected set
            {
                if (_score != value)
                {
                    // The keys are copied to a list because writing entries while enumerating Keys
                    // is not allowed. For example, a score going from 10 to 15 adds 5 to each open
                    // counter.
                    foreach (var key in new List<string>(_counters.Keys))
                    {                        
                        _counters[key] += value - _score;
                    }
                        
                    _score = value;
                    OnScoreChanged(new EventArgsGeneric<int>(value));
                }
            }
        }

        public string LeaderboardUid { get; private set; }

        public void PushCounter(string counterName)
        {
            // Pushing a name that is already open keeps its running total and does not reset it.
            if (!_counters.ContainsKey(counterName))
            {
                _counters[counterName] = 0;
            }
        }

        public int PopCounter(string counterName)
        {
            if (_counters.ContainsKey(counterName))
            {
                var value = _counters[counterName];
                _counters.Remove(counterName);
                return value;
            }

            // An unknown or already popped name gives 0.
            return 0;
        }

        private void OnScoreChanged(EventArgsGeneric<int> e)
        {
            // The handler is copied to a local so that an unsubscribe between the check and the
            // call can't lead to a null call.
            var handler = ScoreChanged;
            if (handler != null) handler(this, e);
        }

        public abstract void Dispose();
    }
}
