/*
 * Stores the player's leaderboard rewards as a list keyed by leaderboard id and league, and writes
 * the whole list under one repository key during save and load. AddReward appends an unconsumed
 * entry at most once per id and league pair. It then saves and raises RewardAdded followed by
 * Changed. ConsumeReward swaps the matching entry for a consumed copy, saves and raises Changed.
 * GetAvailableRewards filters one leaderboard's entries that are not yet consumed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.scripts.Common.Gallery;
using Common;
using JetBrains.Annotations;
using Match3Museum;

namespace Assets.scripts.Common.Leaderboards
{
    public class LeaderboardRewardsController : ILeaderboardRewardsController
    {
        public event EventHandler<RewardAddedEventArgs> RewardAdded;

        public event EventHandler Changed;

        private readonly ISaveManager _saveManager;
        private readonly IGameInitializator _gameInitializator;

        private List<LeaderboardPlayerRewardData> _rewards = new List<LeaderboardPlayerRewardData>();

        public LeaderboardRewardsController([NotNull] ISaveManager saveManager, [NotNull] IGameInitializator gameInitializator)
        {
            _saveManager = saveManager;
            _gameInitializator = gameInitializator;

            _saveManager.BeforeSavingToRepository += HandleSave;
            _gameInitializator.UpdateGameStateFromRepository += HandleLoad;
        }

        private void HandleLoad(object sender, EventArgsGeneric<IDataRepository> e)
        {
            // Replaces the whole list, so any reward added before the load is dropped.
            _rewards = e.SomeObject.GetArray<LeaderboardPlayerRewardData>("leaderboard_rewards");
        }

        private void HandleSave(object sender, EventArgsGeneric<IDataRepository> e)
        {
            e.SomeObject.Put("leaderboard_rewards", _rewards);
        }

        public IEnumerable<LeaderboardPlayerRewardData> GetAvailableRewards(string leaderboardId)
        {
            // The Where query runs lazily over the live list. Calling ConsumeReward or AddReward
            // while iterating its result changes the list and makes the List enumerator throw
            // InvalidOperationException.
            return _rewards.Where(r => r.LeaderboardId == leaderboardId && !r.IsConsumed);
        }

        public void ConsumeReward(string leaderboardId, int league)
        {
            // Consuming a pair that was never granted does nothing: there is no save and no event.
            // Consuming an entry that is already consumed still rebuilds it and saves again.
            if(!_rewards.Any(r => r.LeaderboardId == leaderboardId && r.League == league))
            {
                return;
            }
            LeaderboardPlayerRewardData data = _rewards.FirstOrDefault(r => r.LeaderboardId == leaderboardId && r.League == league);
            // A new object is built with the consumed flag set, instead of the old one being
            // changed. The old one is removed and the copy appended, so a consumed entry moves to
            // the end of the list.
            LeaderboardPlayerRewardData newData = new LeaderboardPlayerRewardData(data.League, data.Place, data.LeaderboardId, true);
            _rewards.Remove(data);
            _rewards.Add(newData);
            _saveManager.Save();
            OnChanged();
        }

        /// <summary>
        /// Добавить награду пользователю
        /// </summary>
        /// <param name="leaderboardId">идентификатор лидерборда</param>
        /// <param name="league">лига</param>
        /// <param name="place">место</param>
        public void AddReward(string leaderboardId, int league, int place)
        {
            // Only one entry is allowed per leaderboard and league, consumed or not. A second call
            // with a different place is ignored, and the first place is kept.
            if (_rewards.Any(r => r.LeaderboardId == leaderboardId && r.League == league))
            {
                return;
            }
            _rewards.Add(new LeaderboardPlayerRewardData(league, place, leaderboardId, false));
            // The save happens before RewardAdded and Changed, so handlers run after persistence
            // has been requested.
            _saveManager.Save();
            OnRewardAdded(new RewardAddedEventArgs(leaderboardId, league, place));
            OnChanged();
        }

        /// <summary>
        /// Проверить, что доступна награда в уровень и лидерборд
        /// </summary>
        /// <param name="leaderboardId">идентификатор лидерборда</param>
        /// <param name="league">лига</param>
        /// <returns>true, если есть награда</returns>
        public bool HasReward(string leaderboardId, int league)
        {
            // Consumed entries also count, so this reports whether a reward was ever granted for
            // the pair, not whether one is still unclaimed.
            return _rewards.Any(r => r.LeaderboardId == leaderboardId && r.League == league);
        }

        protected virtual void OnChanged()
        {
            var handler = Changed;
            handler?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnRewardAdded(RewardAddedEventArgs e)
        {
            var handler = RewardAdded;
            handler?.Invoke(this, e);
        }
    }
}
