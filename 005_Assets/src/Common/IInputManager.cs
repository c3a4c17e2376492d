/*
 * An input hub that raises fixed, regular and late update events, an over-GUI event, and a press
 * event that ignores the lock. It also has calls to lock and unlock input and to test for GUI
 * hover.
 */
using System;

namespace Common {
	public interface IInputManager {
		event EventHandler<EventArgs> FixedUpdateEvent;
		event EventHandler<EventArgs> UpdateEvent;
		event EventHandler<EventArgs> LateUpdateEvent;
		event EventHandler<EventArgs> OverGUIEvent;
		event EventHandler<EventArgs> PressedIgnoreLock;

		bool IsOverGUI();
		void UnLockInput();
		void LockInput();
	}
}
