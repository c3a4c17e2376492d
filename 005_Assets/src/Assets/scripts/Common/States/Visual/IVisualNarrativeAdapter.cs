/*
 * Show and hide calls for a narrative visual, with Shown and Hidden events and inherited progress
 * reporting.
 */
using System;

namespace Assets.scripts.Common.States.Visual {
	public interface IVisualNarrativeAdapter : IActionWithProgress {
		event EventHandler Shown;
		event EventHandler Hidden;

		void Show();
		void Hide();
	}
}
