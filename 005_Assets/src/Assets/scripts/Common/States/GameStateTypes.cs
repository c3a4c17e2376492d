/*
 * Game state kinds, where Unknown is 0 and so is the default value of an unset field.
 */
namespace Assets.scripts.Common.States {
	public enum GameStateTypes {
		Unknown,
		Story,
		Gallery
	}
}
