/*
 * One state of a state machine keyed by an enum-like T, with Enter and Exit hooks and a context.
 */
using System;

namespace Assets.scripts.Common.States {
	public interface IState<out T> where T : IComparable, IConvertible, IFormattable {
		T Type { get; }
		IContext Context { get; }

		void Enter();
		void Exit();
	}
}
