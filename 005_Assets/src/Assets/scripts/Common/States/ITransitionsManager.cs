/*
 * Manages state transitions, starting and stopping listening for each source state.
 * ActiveTransitions lists the transitions in effect, and StateActivated passes along the
 * transition that fired.
 */
using Common;
using System;
using System.Collections.Generic;

namespace Assets.scripts.Common.States {
	public interface ITransitionsManager<T> where T : IComparable, IConvertible, IFormattable {
		event EventHandler<EventArgsGeneric<IStateTransition<T>>> StateActivated;
		IEnumerable<IStateTransition<T>> ActiveTransitions { get; }

		void StartListen(T stateFrom);
		void StopListen(T stateFrom);
		void Debug();
	}
}
