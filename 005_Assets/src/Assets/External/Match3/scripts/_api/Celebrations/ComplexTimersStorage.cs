/*
 * Keeps one timer per tag, ticks every timer on each game loop tick, and ties the timers into
 * saving and loading. The constructor subscribes to the save event, which writes all timers under
 * "complex_timers", and to the load event, which refreshes registered timers from their stored
 * copies. A timer must be registered before loading to receive its saved state, and stored timers
 * whose tags are not registered are ignored.
 */
namespace Assets.External.Match3.scripts._api.Celebrations
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Common;
    using Match3Museum;
    using UnityEngine;

    public class ComplexTimersStorage : IComplexTimersStorage
    {
        private readonly IPoolManager _poolManager;
        private readonly IGameLoop _gameLoop;

        private readonly ISaveManager _saveManager;
        private readonly IGameInitializator _gameInitializator;


        private Dictionary<Tag, IComplexTimer> _timers = new Dictionary<Tag, IComplexTimer>();


        public ComplexTimersStorage(IPoolManager poolManager, IGameLoop gameLoop, ISaveManager saveManager, IGameInitializator gameInitializator)
        {
            _poolManager = poolManager;
            _gameLoop = gameLoop;
            _saveManager = saveManager;
            _gameInitializator = gameInitializator;

            _saveManager.BeforeSavingToRepository += HandleBeforeSaving;
            _gameInitializator.UpdateGameStateFromRepository += UpdateGameState;

            _gameLoop.Tick += HandleTick;
        }

        private void UpdateGameState(object sender, EventArgsGeneric<IDataRepository> e)
        {
            // Stored timers are matched to live ones by tag. A live timer with no stored match is
            // reset.
            var timers = e.SomeObject.GetArray<ComplexTimer>("complex_timers");

            foreach (var complexTimer in _timers)
            {
                if (timers.Any(t => t.Tag == complexTimer.Value.Tag))
                {
                    // Serializing the stored copy and deserializing it into the live instance
                    // keeps that instance and its event subscribers. If tags repeat, the first
                    // stored match wins.
                    complexTimer.Value.DeSerialize(timers.FirstOrDefault(t => t.Tag == complexTimer.Value.Tag).Serialize());
                }
                else
                {
                    complexTimer.Value.Reset();
                }
            }
        }

        private void HandleBeforeSaving(object sender, EventArgsGeneric<IDataRepository> e)
        {
            e.SomeObject.Put("complex_timers", _timers.Values);
        }


        private void HandleTick(object sender, EventArgs e)
        {
            DoTick();
        }

        public void RegisterTimer(Tag tag)
        {
            if (_timers.ContainsKey(tag))
            {
                // A duplicate registration is logged and the existing timer is kept.
                Debug.LogError($"Timer with key {(string) tag} is already registered!");
                return;
            }

            // The timer is created through the pool manager, with the tag passed as its argument.
            _timers[tag] = _poolManager.Create<ComplexTimer>(tag);
        }

        public IComplexTimer GetTimer(Tag tag)
        {
            // Gives null for an unknown tag instead of throwing.
            return HasTimer(tag) ? _timers[tag] : null;
        }

        public bool HasTimer(Tag tag)
        {
            return _timers.ContainsKey(tag);
        }

        public void DoTick()
        {
            foreach (var timer in _timers)
            {
                timer.Value.Tick();
            }
        }
    }
}
