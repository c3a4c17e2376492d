/*
 * A state machine holder that exposes the current state and its context, takes new states through
 * SetState, and raises BeforeStateChanged and StateChanged events.
 */
using Common;
using System;

namespace Assets.scripts.Common.States {
	public interface IStatesManager<T> where T : IComparable, IConvertible, IFormattable {
		event EventHandler<EventArgsGeneric<T>> BeforeStateChanged;
		event EventHandler<EventArgsGeneric<T>> StateChanged;

		IContext Context { get; }
		T CurrentState { get; }

		void SetState(T state);
	}
}
