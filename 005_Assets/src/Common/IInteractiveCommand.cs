/*
 * A command executed on an interactive object visual; it exposes that object and raises Done.
 */
using Match3Museum;
using System;

namespace Common {
	public interface IInteractiveCommand  {
		event EventHandler Done;

		IInteractiveObjectVisual InteractiveObject { get; }

		void Execute(IInteractiveObjectVisual interactiveObject);
	}
}
