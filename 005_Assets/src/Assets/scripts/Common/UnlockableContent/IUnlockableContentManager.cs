/*
 * Reads and forces the unlock state for each content type. Unlock takes no type argument, and
 * changes are reported through UnlockStateChanged.
 */
using System;

namespace Assets.scripts.Common.UnlockableContent {
	public interface IUnlockableContentManager {
		event EventHandler<UnlockableContentChangedEventArgs> UnlockStateChanged;

		bool IsUnlocked(UnlockableContentTypes type);
		void ForceUnlock(UnlockableContentTypes type);
		void Unlock();
	}
}
