/*
 * A transition from StateFrom to StateTo that exposes a bool State, raises an event when that
 * value changes, and has start and stop listening calls.
 */
using Common;
using System;

namespace Assets.scripts.Common.States {
	public interface IStateTransition<T> {
		event EventHandler<EventArgsGeneric<bool>> StateChanged;

		T StateFrom { get; }
		T StateTo { get; }
		bool State { get; }

		void StartListen();
		void StopListen();
	}
}
