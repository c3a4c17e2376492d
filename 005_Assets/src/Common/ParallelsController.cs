/*
 * Keeps per-id progress counters, each with a current value and a target, and reports when a
 * counter reaches its target. The list is persisted under the "parallel_quests" key. The save
 * manager's before-save event writes it, and the game initializer's state update replaces it.
 * AddItem raises a target and creates the entry if needed. CompleteItem advances progress and
 * raises ParallelPassed.
 */
using System;
using System.Collections.Generic;
using Match3Museum;
using UnityEngine;
using System.Linq;

namespace Common
{
    public class ParallelsController : IParallelsController
    {
        private List<ParallelInfo> _parallels = new List<ParallelInfo>();
        private readonly ISaveManager _saveManager;
        private readonly IGameInitializator _gameInitializator;

        public ParallelsController(ISaveManager saveManager, IGameInitializator gameInitializator)
        {
            _saveManager = saveManager;
            // Subscribing in the constructor ties saving and loading to this instance for its
            // whole lifetime.
            _saveManager.BeforeSavingToRepository += DoBeforeSave;

            _gameInitializator = gameInitializator;
            _gameInitializator.UpdateGameStateFromRepository += DoWhenGameStateUpdated;
        }

        public event EventHandler<EventArgsGeneric<string>> ParallelPassed;

        private void DoWhenGameStateUpdated(object sender, EventArgsGeneric<IDataRepository> e)
        {
            // Loading replaces the whole list, discarding any entries added before the repository
            // update.
            _parallels = e.SomeObject.GetArray<ParallelInfo>("parallel_quests");
        }

        private void DoBeforeSave(object sender, EventArgsGeneric<IDataRepository> e)
        {
            e.SomeObject.Put("parallel_quests", _parallels);
        }

        public bool IsParallelPassed(string id)
        {
            var p = _parallels.FirstOrDefault(item => item.Id == id);
            if (p == null)
            {
                // An unknown id counts as not passed.
                return false;
            }   
            return p.Current >= p.Target;    
        }        
        
        public void CompleteItem(string id)
        {
            var p = _parallels.FirstOrDefault(item => item.Id == id);
            if (p == null)
            {
                // Completing an unknown id does nothing, so AddItem must run first for its
                // progress to count.
                return;
            }

            p.IncrementCurrentValue();
            // The event fires on every call once Current reaches Target, not just the first. With
            // target 2, the second and third completions both raise it.
            if (p.Current >= p.Target)
            {
                OnParallelPassed(new EventArgsGeneric<string>(p.Id));
            }
        }

        public void AddItem(string id)
        {
            var p = _parallels.FirstOrDefault(item => item.Id == id);
            if (p == null)
            {                                     
                p = new ParallelInfo(id);
                _parallels.Add(p);
            }

            p.IncrementTarget();
        }           
        protected virtual void OnParallelPassed(EventArgsGeneric<string> e)
        {
            // Copying the delegate to a local keeps the null check and the call on the same
            // handler list.
            EventHandler<EventArgsGeneric<string>> handler = ParallelPassed;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
