/*
 * Keeps deferred actions in first-in, first-out order and runs them one at a time on request.
 * CountChanged tells subscribers the new queue length after each change.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Common
{
    public class ActionsQueue : IActionsQueue
    {
        private List<Action> _actionsQueue = new List<Action>();

        public event EventHandler<EventArgsGeneric<int>> CountChanged;
		public void Add(Action action)
		{
			_actionsQueue.Add(action);
			OnCountChanged(new EventArgsGeneric<int>(_actionsQueue.Count));
		}
        public void Clear()
		{
			int oldCount = _actionsQueue.Count;
			_actionsQueue.Clear();
			int newCount = _actionsQueue.Count;
			// Clear raises CountChanged only when something was removed, so clearing an empty
			// queue stays silent.
			if (oldCount != newCount)
			{
				OnCountChanged(new EventArgsGeneric<int>(newCount));
			}
		}

        public void Next()
        {
            if (_actionsQueue.Count > 0)
            {
                var action = _actionsQueue[0];
                // The action is removed before it runs, so an action that calls Add or Next sees
                // the queue without itself. The count event fires only after the action returns.
                _actionsQueue.RemoveAt(0);
                action();
                OnCountChanged(new EventArgsGeneric<int>(_actionsQueue.Count));
            }
        }

        public bool IsEmpty()
        {
            return _actionsQueue.Count == 0;
        }

        protected virtual void OnCountChanged(EventArgsGeneric<int> e)
        {
            var handler = CountChanged;
            if (handler != null)
                handler(this, e);
        }
   }
}
