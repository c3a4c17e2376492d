using System;
using Assets.scripts._api.LocationMap;

namespace Match3Museum
{
    public class PlayerProgress : IPlayerProgress
    {
        private readonly IStoryLocationsModel _storyLocationsModel;

        public PlayerProgress(IStoryLocationsModel storyLocationsModel)
        {
            _storyLocationsModel = storyLocationsModel;
        }

        public event EventHandler AudioSettingsChanged;

        public event EventHandler LevelChanged;

        public int PlayerLevel { get; private set; } = 1;

        public bool IsEnabledMusic { get; private set; } = true;

        public MapNames CurrentLocation => _storyLocationsModel.CurrentLocation;
    }
}
