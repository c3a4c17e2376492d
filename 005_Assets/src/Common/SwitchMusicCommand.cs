/*
 * Command that switches background music to the injected type and completes right after the switch
 * call returns, without waiting for playback.
 */
using Assets.scripts._ipml.Audio.Music;
using Zenject;

namespace Common
{
    public class SwitchMusicCommand : Command
    {
        private readonly IMusicController _musicController;
        private readonly BackgroundMusicTypes _types;

        [Inject]
        public SwitchMusicCommand(IMusicController musicController, BackgroundMusicTypes types)
        {
            _musicController = musicController;
            _types = types;
        }

        public override void Do()
        {
            _musicController.SwitchMusic(_types);
            OnDone();
        }
    }
}
