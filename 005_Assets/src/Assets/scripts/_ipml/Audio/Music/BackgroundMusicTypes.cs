/*
 * Background music slots, where None is 0 and so is the default value.
 */
namespace Assets.scripts._ipml.Audio.Music {
	public enum BackgroundMusicTypes {
		None,
		Main,
		Game
	}
}
