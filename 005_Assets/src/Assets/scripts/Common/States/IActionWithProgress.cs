/*
 * Describes an operation that reports whether it is running, through a flag and an event, and how
 * far along it is as a float.
 */
using Common;
using System;

namespace Assets.scripts.Common.States {
	public interface IActionWithProgress {
		event EventHandler<EventArgsGeneric<bool>> InProgressStateChanged;
		event EventHandler<EventArgsGeneric<float>> ProgressChanged;
		bool IsInProgress { get; }
	}
}
