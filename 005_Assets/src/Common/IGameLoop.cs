/*
 * A game loop with Run and Stop that raises fixed, regular, state-independent and late tick
 * events.
 */
using System;

namespace Common {
	public interface IGameLoop {
		event EventHandler<EventArgs> TickFixed;
		event EventHandler<EventArgs> Tick;
		event EventHandler<EventArgs> TickStateIndependent;
		event EventHandler<EventArgs> LateTick;

		void Run();

		void Stop();
	}
}
