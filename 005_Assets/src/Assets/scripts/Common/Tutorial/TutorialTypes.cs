/*
 * Tutorial kinds, where Undefined is set to 0 explicitly so that an unset value reads as
 * Undefined.
 */
namespace Assets.scripts.Common.Tutorial {
	public enum TutorialTypes {
		Undefined = 0,
		Celebration,
		OneTime,
		PreInGame,
		Simple,
		Story,
		Auto,
	}
}
