/*
 * Narrative modes with the same member names and values as GameStateTypes, but declared as a
 * separate type.
 */
namespace Assets.scripts.Common.States.Narrative {
	public enum NarrativeStateTypes {
		Unknown,
		Story,
		Gallery
	}
}
