/*
 * Controls background music. It fades in and out, switches music by type, and adds or removes an
 * override for a type, where removal is keyed by a string.
 */
namespace Assets.scripts._ipml.Audio.Music {
	public interface IMusicController {
		void FadeIn();
		void FadeOut();
		void SwitchMusic(BackgroundMusicTypes type);
		void OverrideMusic(BackgroundMusicTypes type, BackgroundMusicInfo backgroundMusicInfo);
		void RemoveMusicOverride(BackgroundMusicTypes type, string key);
	}
}
