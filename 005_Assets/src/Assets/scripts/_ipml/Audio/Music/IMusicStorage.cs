/*
 * Stores music infos for each BackgroundMusicTypes value. Each info is addressed by a string key
 * for removal and for presence checks, and the current info can be read for each type.
 */
namespace Assets.scripts._ipml.Audio.Music {
	public interface IMusicStorage {
		void AddMusic(BackgroundMusicTypes type, BackgroundMusicInfo info);
		void RemoveMusic(BackgroundMusicTypes type, string key);
		bool HasMusic(BackgroundMusicTypes type, string key);
		BackgroundMusicInfo GetCurrentMusic(BackgroundMusicTypes type);
	}
}
