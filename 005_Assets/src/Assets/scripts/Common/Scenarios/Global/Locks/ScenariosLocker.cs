/*
 * Tracks held locks grouped by lock type and turns them into two events: a locked flag for each
 * type and an overall busy flag. A type counts as locked when any lock of a different type is
 * held, so a lock never blocks its own type. For example, one Flowchart lock sets Scenarios to
 * locked while Flowchart stays unlocked. Both events fire only when the state changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;

namespace Assets.scripts.Common.Scenarios.Global.Locks
{
	public class ScenariosLocker : IScenariosLocker
	{
		public event EventHandler<EventArgsGeneric<ScenarioLockTypes, bool>> LockedStateChanged;
		public event EventHandler<EventArgsGeneric<bool>> BusyStateChanged;
		
		private readonly Dictionary<ScenarioLockTypes, List<IScenarioLock>> _lockers = new Dictionary<ScenarioLockTypes, List<IScenarioLock>>();
		/// <summary>
		/// Holds the last reported flag for each type, starting false for every enum value, so
		/// LockedStateChanged is raised only on real transitions.
		/// </summary>
		private readonly Dictionary<ScenarioLockTypes, bool> _internalLockedStatuses = new Dictionary<ScenarioLockTypes, bool>();

		public ScenariosLocker()
		{
			foreach (ScenarioLockTypes lockType in Enum.GetValues(typeof(ScenarioLockTypes)))
			{
				_internalLockedStatuses.Add(lockType, false);
			}
		}

		private void InternalUpdateLockedStatus(ScenarioLockTypes type, bool status)
		{
			if (_internalLockedStatuses[type] != status)
			{
				_internalLockedStatuses[type] = status;
				OnLockedStateChanged(new EventArgsGeneric<ScenarioLockTypes, bool>(type, status));
			}
		}

		public bool IsBusy => _lockers.Sum(p => p.Value.Count) > 0;
		
		public bool IsLockedForType(ScenarioLockTypes type)
		{
			return _lockers.Where(p => p.Key != type).Sum(p => p.Value.Count) > 0;
		}

		public void AddLocker(IScenarioLock locker)
		{
			bool rec1 = IsBusy;
			
			// A lock already held, compared by reference, is not added a second time.
			if (!_lockers.ContainsKey(locker.LockType) || _lockers[locker.LockType].Find((IScenarioLock t) => t == locker) == null)
			{
				if (!_lockers.ContainsKey(locker.LockType))
				{
					_lockers.Add(locker.LockType, new List<IScenarioLock>());
				}
				_lockers[locker.LockType].Add(locker);
			}

			// The lock's own type is skipped because its state depends only on the other types;
			// ToArray copies the pairs because InternalUpdateLockedStatus writes to the dictionary
			// during the loop.
			foreach (KeyValuePair<ScenarioLockTypes, bool> kvp in _internalLockedStatuses.Where(p => p.Key != locker.LockType).ToArray())
			{
				InternalUpdateLockedStatus(kvp.Key, IsLockedForType(kvp.Key));
			}
		
			// Busy is sampled before and after, so BusyStateChanged fires only when the first lock
			// arrives or the last one leaves.
			if (rec1 != IsBusy)
			{
				OnBusyStateChanged(new EventArgsGeneric<bool>(IsBusy));
			}
		}

		public void RemoveLocker(IScenarioLock locker)
		{
			bool rec1 = IsBusy;

			if (_lockers.ContainsKey(locker.LockType))
			{
				_lockers[locker.LockType].Remove(locker);
			}

			foreach (KeyValuePair<ScenarioLockTypes, bool> kvp in _internalLockedStatuses.Where(p => p.Key != locker.LockType).ToArray())
			{
				InternalUpdateLockedStatus(kvp.Key, IsLockedForType(kvp.Key));
			}
			
			if (rec1 != IsBusy)
			{
				OnBusyStateChanged(new EventArgsGeneric<bool>(IsBusy));
			}
		}

		protected virtual void OnLockedStateChanged(EventArgsGeneric<ScenarioLockTypes, bool> e)
		{
			EventHandler<EventArgsGeneric<ScenarioLockTypes, bool>> handler = LockedStateChanged;
			if (handler != null) handler(this, e);
		}

		protected virtual void OnBusyStateChanged(EventArgsGeneric<bool> e)
		{
			EventHandler<EventArgsGeneric<bool>> handler = BusyStateChanged;
			if (handler != null) handler(this, e);
		}
	}
}
