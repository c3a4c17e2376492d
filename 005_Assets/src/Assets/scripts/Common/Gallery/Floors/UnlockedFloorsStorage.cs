/*
 * Keeps the list of unlocked floor indices. The list is loaded from a data repository when the
 * game initializer updates game state, and it is put back under its key before every save.
 * UnlockFloor adds a new index, raises FloorUnlocked and then asks the save manager to save
 * without a consistency check or cleanup.
 */
using System;
using System.Collections.Generic;
using Common;
using Match3Museum;
using UnityEngine;

namespace Assets.scripts.Common.Gallery.Floors
{
    public class UnlockedFloorsStorage : IUnlockedFloorsStorage
    {
        private const string GalleryOpenedFloorsListKey = "gallery_unlocked_floors_list";
        private readonly ISaveManager _saveManager;
        private List<int> _unlockedFloorsList = new List<int>();

        public UnlockedFloorsStorage(ISaveManager saveManager, IGameInitializator gameInitializator)
        {
            _saveManager = saveManager;
            _saveManager.BeforeSavingToRepository += SaveManagerOnBeforeSaving;
            gameInitializator.UpdateGameStateFromRepository += GameInitializatorOnUpdateGameState;
        }

        #region Implementation of IUnlockedFloorsStorage

        public event EventHandler<EventArgsGeneric<int>> FloorUnlocked;

        private void SaveManagerOnBeforeSaving(object sender, EventArgsGeneric<IDataRepository> e)
        {
            e.SomeObject.Put(GalleryOpenedFloorsListKey, _unlockedFloorsList);
        }

        private void GameInitializatorOnUpdateGameState(object sender, EventArgsGeneric<IDataRepository> e)
        {
            // The list the repository returns is stored as the working list, and a missing entry
            // gives a new empty list.
            _unlockedFloorsList = e.SomeObject.Get(GalleryOpenedFloorsListKey, new List<int>());
        }

        public bool GetIsUnlocked(int floor)
        {
            return _unlockedFloorsList.Contains(floor);
        }

        public void UnlockFloor(int floor)
        {
            // Known indices return early, so repeated unlock checks raise no FloorUnlocked event
            // and request no save.
            if (_unlockedFloorsList.Contains(floor))
            {
                return;
            }
            _unlockedFloorsList.Add(floor);
            // The index is added before the event is raised, so handlers calling GetIsUnlocked for
            // this floor already get true.
            OnFloorProgressUnlocked(new EventArgsGeneric<int>(floor));
            _saveManager.Save(checkConsistency: false, doCleanup: false);
        }

        #endregion

        protected virtual void OnFloorProgressUnlocked(EventArgsGeneric<int> e)
        {
            EventHandler<EventArgsGeneric<int>> handler = FloorUnlocked;
            if (handler != null) handler(this, e);
        }
        
    }
}
