/*
 * Keeps a list of lockers for each UI layer and raises LockedStateChanged only when a layer goes
 * from no lockers to at least one, or back. AddLocker and RemoveLocker compare the state before
 * and after changing the list, so extra lockers on an already locked layer raise nothing.
 */
using System;
using System.Collections.Generic;

namespace Common
{
	public class UILockerModel : IUILockerModel
	{
		public event EventHandler<EventArgsGeneric<UILockerLayer, bool>> LockedStateChanged;

		private readonly Dictionary<UILockerLayer, List<IUILocker>> _lockers = new Dictionary<UILockerLayer, List<IUILocker>>();

		public bool IsLocked(UILockerLayer layer)
		{
			return IsLockedInner(layer);
		}

		private bool IsLockedInner(UILockerLayer layer)
		{
			// Lists are never deleted, so a layer whose list has been emptied counts as unlocked.
			return _lockers.ContainsKey(layer) && _lockers[layer].Count > 0;
		}

		public void AddLocker(IUILocker locker, UILockerLayer layer)
		{
			bool oldState = IsLockedInner(layer);

			if (!_lockers.ContainsKey(layer))
			{
				_lockers.Add(layer, new List<IUILocker>());
			}

			// The list accepts duplicates, so a locker added twice needs two removals before the
			// layer unlocks.
			_lockers[layer].Add(locker);
			bool newState = IsLockedInner(layer);

			if (oldState != newState)
			{
				OnLockedStateChanged(new EventArgsGeneric<UILockerLayer, bool>(layer, newState));
			}
		}

		public void RemoveLocker(IUILocker locker, UILockerLayer layer)
		{
			bool oldState = IsLockedInner(layer);

			// The indexer throws KeyNotFoundException for a layer never passed to AddLocker.
			_lockers[layer].Remove(locker);
			bool newState = IsLockedInner(layer);

			if (oldState != newState)
			{
				OnLockedStateChanged(new EventArgsGeneric<UILockerLayer, bool>(layer, newState));
			}
		}

		protected virtual void OnLockedStateChanged(EventArgsGeneric<UILockerLayer, bool> e)
		{
			var handler = this.LockedStateChanged;
			if (handler != null) handler(this, e);
		}
	}
}
