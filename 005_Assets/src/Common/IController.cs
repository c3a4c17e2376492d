/*
 * A controller that exposes one event carrying an arbitrary object payload.
 */
using System;

namespace Common {
	public interface IController {
		event EventHandler<EventArgsGeneric<object>> EventFromController;
	}
}
