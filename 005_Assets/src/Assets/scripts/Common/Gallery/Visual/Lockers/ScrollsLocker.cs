/*
 * Applies a shared set of active locker types to registered scrolls, each of which names the types
 * that block it. Adding or removing a type recomputes every scroll. A scroll with any of its types
 * active is locked, and also reset if the config marks one of those types as hard reset. A scroll
 * with none of its types active is unlocked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace Assets.scripts.Common.Gallery.Visual.Lockers {
	public class ScrollsLocker : IScrollsLocker {
		private readonly IScrollLockersConfig _config;
		private readonly Dictionary<IBlockedScroll, List<ScrollLockerTypes>> _scrolls = new Dictionary<IBlockedScroll, List<ScrollLockerTypes>>();
		private readonly List<ScrollLockerTypes> _lockers = new List<ScrollLockerTypes>();

		public ScrollsLocker(IScrollLockersConfig config) {
			_config = config;
		}

		public void RegisterScroll(IBlockedScroll scroll, List<ScrollLockerTypes> lockers) {
			// Registering the same scroll twice makes Dictionary.Add throw. Current lockers reach
			// a new scroll only on the next add or remove.
			_scrolls.Add(scroll, lockers);
		}

		public void ClearScrolls() {
			_scrolls.Clear();
		}

		public void AddLocker(ScrollLockerTypes type) {
			if (_lockers.Contains(type)) {
				return;
			}

			_lockers.Add(type);
			InternalUpdateScrollLocks();
		}

		public void RemoveLocker(ScrollLockerTypes type) {
			if (!_lockers.Contains(type)) {
				return;
			}

			_lockers.Remove(type);
			InternalUpdateScrollLocks();
		}

		private void InternalUpdateScrollLocks() {
			foreach (var pair in _scrolls) {
				var activeLockerTypes = pair.Value.Where(l => _lockers.Contains(l)).ToArray();
				if (activeLockerTypes.Length > 0) { //put to locked state
					// Only a scroll that is not yet locked is locked and possibly reset, so a hard
					// reset happens only on the change into the locked state.
					if (!pair.Key.Locked) {
						pair.Key.LockScroll();

						var hardResetLocker = activeLockerTypes.Any(l => {
							var info = _config.GetLockScrollInfoByType(l);
							return info != null && info.HardReset;
						});

						if (hardResetLocker) {
							pair.Key.ResetScroll();
						}
					}
				} else { // try return to normal state
					if (pair.Key.Locked) {
						pair.Key.UnlockScroll();
					}
				}
			}
		}
	}
}
