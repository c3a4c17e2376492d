/*
 * Stores a player's position in one floor's level chains: the main level number, the current
 * random level, and whether a new random level must be rolled. Setting PlayerLevel or
 * PlayerRandomLevel to a different value raises the matching event, while an equal value raises
 * nothing. The main and random chain adapters read and advance these values, and Serialize and
 * DeSerialize persist them.
 */
using Common;
using Match3Museum;
using System;
using UnityEngine;
using Zenject;
using IDataRepository = Match3Museum.IDataRepository;

namespace Assets.scripts.Common.Gallery
{
    public class GalleryFloorLevelsPlayerData : IGalleryFloorLevelsPlayerData, ISerializableToRepository
    {
        private int _floor;
        private int _currentLevel;
        private int _currentRandomLevel;

        public GalleryFloorLevelsPlayerData()
        {
            // Starts both levels at 1 with random generation requested. The floor constructor
            // chains here before it sets the floor.
            Reset();
        }

        public GalleryFloorLevelsPlayerData(int floor) : this()
        {
            _floor = floor;
        }

        public void Serialize(IDataRepository repo)
        {
            repo.Put("floor", _floor);
            repo.Put("current_level", _currentLevel);
            repo.Put("current_random_level", _currentRandomLevel);
            // The flag is stored as a bool, unlike the level numbers.
            repo.Put("is_random_generation", IsPlayerRandomLevelGenerationNeeded);
        }

        public bool DeSerialize(IDataRepository dic)
        {
            _floor = dic.Get("floor", 0);
            // Missing level keys read as 0, not the 1 that Reset uses. A random level of 0 makes
            // the random adapter roll a new one, and a missing flag defaults to true.
            _currentLevel = dic.Get("current_level", 0);
            _currentRandomLevel = dic.Get("current_random_level", 0);
            IsPlayerRandomLevelGenerationNeeded = dic.Get("is_random_generation", true);

            return true;
        }

        public event EventHandler<EventArgsGeneric<int>> PlayerLevelChanged;
        public event EventHandler<EventArgsGeneric<int>> PlayerRandomLevelChanged;

        public int Floor
        {
            get { return _floor; }
            set { _floor = value; }
        }
        public int PlayerLevel
        {
            get { return _currentLevel; }
            set
            {
                // The equality check keeps listeners from hearing assignments that change nothing.
                if (_currentLevel != value)
                {
                    _currentLevel = value;
                    OnPlayerLevelChanged(new EventArgsGeneric<int>(_currentLevel));
                }
            }
        }
        public int PlayerRandomLevel
        {
            get { return _currentRandomLevel; }
            set
            {
                if (_currentRandomLevel != value)
                {
                    _currentRandomLevel = value;
                    OnPlayerRandomLevelChanged(new EventArgsGeneric<int>(_currentRandomLevel));
                }
            }
        }
        public bool IsPlayerRandomLevelGenerationNeeded { get; set; }

        /// <summary>
        /// Leaves Floor untouched and raises no events, even though the levels change.
        /// </summary>
        public void Reset()
        {
            IsPlayerRandomLevelGenerationNeeded = true;
            _currentLevel = 1;
            _currentRandomLevel = 1;
        }

        protected virtual void OnPlayerLevelChanged(EventArgsGeneric<int> e)
        {
            EventHandler<EventArgsGeneric<int>> handler = PlayerLevelChanged;
            if (handler != null) handler(this, e);
        }

        protected virtual void OnPlayerRandomLevelChanged(EventArgsGeneric<int> e)
        {
            EventHandler<EventArgsGeneric<int>> handler = PlayerRandomLevelChanged;
            if (handler != null) handler(this, e);
        }
    }
}
