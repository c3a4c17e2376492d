/*
 * Builds the IState for a given state type and hands it a context.
 */
using System;

namespace Assets.scripts.Common.States {
	public interface IStatesFactory<T> where T : IComparable, IConvertible, IFormattable {
		IState<T> BuildState(T type, IContext context);
	}
}
