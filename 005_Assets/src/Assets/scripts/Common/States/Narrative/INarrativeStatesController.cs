/*
 * Shows and hides a narrative visual, raises an event for each of the two, and inherits progress
 * reporting from IActionWithProgress.
 */
using System;

namespace Assets.scripts.Common.States.Narrative {
	public interface INarrativeStatesController : IActionWithProgress {
		event EventHandler VisualShown;
		event EventHandler VisualHidden;

		bool VisibleState { get; }
		void Initialize();
		void ShowVisual();
		void HideVisual();
	}
}
