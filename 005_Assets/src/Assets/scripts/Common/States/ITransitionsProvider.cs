/*
 * Supplies the list of state transitions for a state type T.
 */
using System.Collections.Generic;

namespace Assets.scripts.Common.States {
	public interface ITransitionsProvider<T> {
		List<IStateTransition<T>> CreateTransitions();
	}
}
