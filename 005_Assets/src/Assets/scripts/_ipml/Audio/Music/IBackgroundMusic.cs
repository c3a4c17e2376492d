/*
 * A background music entry holding its info and GenerateClip, which takes a continuePlaying flag
 * and returns a string.
 */
namespace Assets.scripts._ipml.Audio.Music {
	public interface IBackgroundMusic {
		BackgroundMusicInfo Description { get; }
		string GenerateClip(bool continuePlaying);
	}
}
