/*
 * Overrides the background music of one type with a track name and a priority, wrapped in a new
 * BackgroundMusicInfo, then calls OnDone.
 */
using Assets.scripts._ipml.Audio.Music;

namespace Common
{
	public class ActivateMusicCommand : Command
	{
		private readonly IMusicController _musicController;
		private readonly BackgroundMusicTypes _type;
		private readonly string _musicName;
		private readonly int _priority;

		public ActivateMusicCommand(IMusicController musicController, BackgroundMusicTypes type, string musicName, int priority)
		{
			_musicController = musicController;
			_type = type;
			_musicName = musicName;
			_priority = priority;
		}

		public override void Do()
		{
			// The factory passes priority 2 for both the Main and Game types in its launch, run
			// and last-call states.
			_musicController.OverrideMusic(_type, new Assets.scripts._ipml.Audio.Music.BackgroundMusicInfo(_musicName, _priority));
			OnDone();
		}
	}
}
