/*
 * One unlockable item with a type, an id and an unlocked flag. It can be force-unlocked, reset,
 * given its conditions from a checks storage, and serialized to a repository.
 */
using System;
using Match3Museum;

namespace Assets.scripts.Common.UnlockableContent {
	public interface IUnlockableContent : ISerializableToRepository {
		event EventHandler<ParamChangedEventArgs<bool>> UnlockStateChanged;

		UnlockableContentTypes Type { get; }
		string Id { get; }
		bool IsUnlocked { get; }

		void ForceUnlock();
		void Reset();
		/// <summary>
		/// Conditions come from the supplied IBaseChecksStorage.
		/// </summary>
		void InitWithConditions(IBaseChecksStorage checksStorage);
	}
}
