/*
 * Removes the background music override matching both the stored music type and track name. It
 * then reports completion at once by calling OnDone.
 */
using Assets.scripts._ipml.Audio.Music;

namespace Common
{
    public class DeactivateMusicCommand : Command
    {
        private readonly IMusicController _musicController;
        private readonly BackgroundMusicTypes _type;
        private readonly string _musicName;

        public DeactivateMusicCommand(IMusicController musicController, BackgroundMusicTypes type, string musicName)
        {
            _musicController = musicController;
            _type = type;
            _musicName = musicName;
        }

        public override void Do()
        {
            _musicController.RemoveMusicOverride(_type, _musicName);
            OnDone();
        }
    }
}
