/*
 * Keeps one guid string per celebration tag and stores the list under "celebration_guids" through
 * the save manager and game initializator events it subscribes to in the constructor. CreateNew
 * gives a tag a fresh random guid, adding an entry first if the tag is new. Get reads that guid
 * back, or returns an empty string for a tag that has no entry.
 */
using Match3Museum;
using System;
using System.Collections.Generic;
using System.Linq;
using Common;

namespace Assets.External.Match3.scripts._impl.CelebrationsManager
{
    public class CelebrationGuids : ICelebrationGuids
    {
        private readonly ISaveManager _saveManager;
        private readonly IGameInitializator _gameInitializator;

        private List<CelebrationGuid> _celebrationGuids = new List<CelebrationGuid>();

        public CelebrationGuids(ISaveManager saveManager, IGameInitializator gameInitializator)
        {
            _saveManager = saveManager;
            _gameInitializator = gameInitializator;

            _saveManager.BeforeSavingToRepository += HandleBeforeSaving;
            _gameInitializator.UpdateGameStateFromRepository += HandleUpdateGameState;
        }

        private void HandleUpdateGameState(object sender, EventArgsGeneric<IDataRepository> e)
        {
            // Loading replaces the whole list, so any entries created before the repository was
            // read are dropped.
            _celebrationGuids = e.SomeObject.GetArray<CelebrationGuid>("celebration_guids");
        }

        private void HandleBeforeSaving(object sender, EventArgsGeneric<IDataRepository> e)
        {
            e.SomeObject.Put("celebration_guids", _celebrationGuids);
        }

        public void CreateNew(Tag tag)
        {
            if (_celebrationGuids.All(l => l.Tag != tag))
            {
                _celebrationGuids.Add(new CelebrationGuid() { Tag = tag });
            }

            // Runs for both new and existing entries, so calling CreateNew again for a tag
            // overwrites its earlier guid instead of keeping it.
            _celebrationGuids.First(l => l.Tag == tag).Guid = Guid.NewGuid().ToString();
        }

        public string Get(Tag tag)
        {
            if (_celebrationGuids.Any(l => l.Tag == tag))
            {
                // The Any check above guarantees a match here, so FirstOrDefault never yields null
                // on this path.
                return _celebrationGuids.FirstOrDefault(l => l.Tag == tag).Guid;
            }

            return String.Empty;
        }
    }
}
