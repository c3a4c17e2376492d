/*
 * Keeps the gallery's current floor index, stores it in the shared data repository and announces
 * changes. The constructor hooks Load to the initializer's repository-update event and Save to the
 * save manager's before-save event, so the value is kept under a single key. Setting CurrentFloor
 * clamps the value into the configured floor range. Only an actual change raises
 * CurrentFloorChanged and then AfterCurrentFloorChanged, so listeners can react in two ordered
 * passes.
 */
using System;
using Common;
using Match3Museum;
using UnityEngine;
using IGameInitializator = Match3Museum.IGameInitializator;

namespace Assets.scripts.Common.Gallery
{
    public class GalleryFloorHolder : IGalleryFloorHolder
    {
        private const string SAVE_CURRENT_FLOOR_KEY = "gallery_current_floor";

        public event EventHandler<EventArgsGeneric<int>> CurrentFloorChanged;
        public event EventHandler<EventArgsGeneric<int>> AfterCurrentFloorChanged;
        
        private readonly IGameInitializator _gameInitializator;
        private readonly ISaveManager _saveManager;
        private readonly IGalleryConfig _galleryConfig;
        
        private int _currentFloor;
        
        public GalleryFloorHolder(IGameInitializator gameInitializator, ISaveManager saveManager, IGalleryConfig galleryConfig)
        {
            _gameInitializator = gameInitializator;
            _saveManager = saveManager;
            _galleryConfig = galleryConfig;
            
            _gameInitializator.UpdateGameStateFromRepository += Load;
            _saveManager.BeforeSavingToRepository += Save;
        }
        
        public int FloorsCount => _galleryConfig.FloorsCount;

        /////////////////////// save

        private void Load(object sender, EventArgsGeneric<IDataRepository> e)
        {
            // Falls back to floor 0 when the key is absent; the value is assigned straight to the
            // field, so loading neither clamps it nor raises any event.
            _currentFloor = e.SomeObject.Get(SAVE_CURRENT_FLOOR_KEY, 0);
        }

        private void Save(object sender, EventArgsGeneric<IDataRepository> e)
        {
            e.SomeObject.Put(SAVE_CURRENT_FLOOR_KEY, _currentFloor);
        }

        public int CurrentFloor
        {
            get => _currentFloor;
            set
            {
                // Keeps the index inside 0..FloorsCount-1: with 3 floors, 5 becomes 2 and -1
                // becomes 0.
                value = Mathf.Clamp(value, 0, FloorsCount - 1);

                // Setting the floor that is already current is a no-op and raises nothing.
                if (_currentFloor != value)
                {
                    _currentFloor = value;
                    // Both events carry the new floor; AfterCurrentFloorChanged starts only after
                    // every CurrentFloorChanged handler has returned.
                    OnCurrentFloorChanged(new EventArgsGeneric<int>(_currentFloor));
                    OnAfterCurrentFloorChanged(new EventArgsGeneric<int>(_currentFloor));
                }
            }
        }

        protected virtual void OnCurrentFloorChanged(EventArgsGeneric<int> e)
        {
            EventHandler<EventArgsGeneric<int>> handler = CurrentFloorChanged;
            handler?.Invoke(this, e);
        }

        protected virtual void OnAfterCurrentFloorChanged(EventArgsGeneric<int> e)
        {
            EventHandler<EventArgsGeneric<int>> handler = AfterCurrentFloorChanged;
            handler?.Invoke(this, e);
        }
    }
}
