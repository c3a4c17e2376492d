/*
 * A queue of actions with add, clear, next and an empty check; CountChanged reports an int.
 */
using System;

namespace Common {
	public interface IActionsQueue {
		event EventHandler<EventArgsGeneric<int>> CountChanged;

		void Add(Action action);

		void Clear();

		void Next();

		bool IsEmpty();
	}
}
