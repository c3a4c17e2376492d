/*
 * Holds which narrative state the tablet window is in; SetState changes it and StateChanged
 * announces the change.
 */
using System;
using Assets.scripts.Common.States.Narrative;
using Common;

namespace Assets.scripts.Common.Tablet {
	public interface ITabletWindowModel {
		event EventHandler<EventArgsGeneric<NarrativeStateTypes>> StateChanged;
		NarrativeStateTypes CurrentState { get; }

		void SetState(NarrativeStateTypes narrativeState);
	}
}
