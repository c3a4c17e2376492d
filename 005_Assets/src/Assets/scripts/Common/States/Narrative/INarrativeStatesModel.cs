/*
 * Holds the current NarrativeStateTypes value, which is set through SetType and announced through
 * Changed.
 */
using Common;
using System;

namespace Assets.scripts.Common.States.Narrative {
	public interface INarrativeStatesModel {
		event EventHandler<EventArgsGeneric<NarrativeStateTypes>> Changed;
		NarrativeStateTypes CurrentType { get; }

		void SetType(NarrativeStateTypes type);
	}
}
