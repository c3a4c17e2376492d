/*
 * Tracks how many distinct guids have been reported for each celebration tag, and stores the
 * counters under "launches_counters" through the save and load events hooked in the constructor.
 * Inc finds or creates the counter for a tag, records the guid and raises Changed. Get returns
 * that counter's count, or 0 for a tag never passed to Inc.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using Match3Museum;

namespace Assets.External.Match3.scripts._impl.CelebrationsManager
{
    public class ItemsCounter : IItemsCounter
    {
        public event EventHandler Changed;

        private readonly ISaveManager _saveManager;
        private readonly IGameInitializator _gameInitializator;

        private List<CelebrationLaunchesCounter> _launchesCounters = new List<CelebrationLaunchesCounter>();

        public ItemsCounter(ISaveManager saveManager, IGameInitializator gameInitializator)
        {
            _saveManager = saveManager;
            _gameInitializator = gameInitializator;

            _saveManager.BeforeSavingToRepository += HandleBeforeSaving;
            _gameInitializator.UpdateGameStateFromRepository += HandleUpdateGameState;
        }

        private void HandleUpdateGameState(object sender, EventArgsGeneric<IDataRepository> e)
        {
            // Loading replaces all counters, so counts gathered before the repository was read are
            // lost.
            _launchesCounters = e.SomeObject.GetArray<CelebrationLaunchesCounter>("launches_counters");
        }

        private void HandleBeforeSaving(object sender, EventArgsGeneric<IDataRepository> e)
        {
            e.SomeObject.Put("launches_counters", _launchesCounters);
        }

        public void Inc(Tag tag, string guid)
        {
            if (_launchesCounters.All(l => l.Tag != tag))
            {
                _launchesCounters.Add(new CelebrationLaunchesCounter() { Tag = tag });
            }

            _launchesCounters.First(l => l.Tag == tag).Add(guid);
            // Changed fires even when the guid was already recorded and the count did not move.
            OnChanged();
        }

        public int Get(Tag tag)
        {
            if (_launchesCounters.Any(l => l.Tag == tag))
            {
                // The Any check above guarantees a match, so FirstOrDefault is never null here.
                return _launchesCounters.FirstOrDefault(l => l.Tag == tag).GetCount();
            }

            return 0;
        }

        protected virtual void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }
}
