/*
 * Keeps the completed floor indices as a list that is loaded from and written to a data repository
 * under one key. The list is replaced when the game initializer raises its order-0 update event,
 * and it is put into the repository in the save manager's before-saving handler. CompleteFloor
 * adds an index, raises FloorCompleted and then asks the save manager to save without a
 * consistency check or cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using Match3Museum;

namespace Assets.scripts.Common.Gallery.Floors
{
    public class CompletedFloorsStorage : ICompletedFloorsStorage
    {
        private const string PlayerStorageKey = "gallery_completed_floors_list";
        private readonly ISaveManager _saveManager;
        private List<int> _floorsList = new List<int>();

        public CompletedFloorsStorage(ISaveManager saveManager, IGameInitializator gameInitializator)
        {
            _saveManager = saveManager;
            _saveManager.BeforeSavingToRepository += SaveManagerOnBeforeSaving;
            gameInitializator.UpdateGameStateFromRepositoryOrder0 += GameInitializatorOnUpdateGameState;
        }

        #region Implementation of ICompletedFloorsStorage

        public event EventHandler<EventArgsGeneric<int>> FloorCompleted;

        private void SaveManagerOnBeforeSaving(object sender, EventArgsGeneric<IDataRepository> e)
        {
            e.SomeObject.Put(PlayerStorageKey, _floorsList);
        }

        private void GameInitializatorOnUpdateGameState(object sender, EventArgsGeneric<IDataRepository> e)
        {
            // ToList gives the storage its own list object, and a missing entry starts it with an
            // empty list.
            _floorsList = e.SomeObject.Get(PlayerStorageKey, new List<int>()).ToList();
        }

        public bool IsCompleted(int floor)
        {
            return _floorsList.Contains(floor);
        }

        public void CompleteFloor(int floor)
        {
            // A repeat call for a stored index returns here, so it neither raises FloorCompleted
            // again nor requests another save.
            if (_floorsList.Contains(floor))
            {
                return;
            }
            _floorsList.Add(floor);
            OnFloorCompleted(new EventArgsGeneric<int>(floor));
            _saveManager.Save(checkConsistency: false, doCleanup: false);
        }

        #endregion

        protected virtual void OnFloorCompleted(EventArgsGeneric<int> e)
        {
            EventHandler<EventArgsGeneric<int>> handler = FloorCompleted;
            if (handler != null) handler(this, e);
        }
        
    }
}
