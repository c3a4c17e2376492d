/*
 * Raises EscapeClick, with blockers added and removed by EscapeEventsBlocker type.
 */
using System;

namespace Common {
	public interface IEscapeEventsManager {
		event EventHandler EscapeClick;

		void AddBlocker(EscapeEventsBlocker type);
		void RemoveBlocker(EscapeEventsBlocker type);
	}
}
