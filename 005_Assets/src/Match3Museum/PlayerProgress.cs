using System;
using Common;
using Assets.scripts._api.LocationMap;

namespace Match3Museum
{
    public class PlayerProgress : IPlayerProgress
    {
        private readonly IStoryLocationsModel _storyLocationsModel;
        private bool _isNotificationsEnabled;

        public PlayerProgress(IStoryLocationsModel storyLocationsModel)
        {
            _storyLocationsModel = storyLocationsModel;
        }

        public event EventHandler AudioSettingsChanged;

        public event EventHandler BeforeLevelChanged;

        public event EventHandler LevelChanged;

        public event EventHandler<EventArgsGeneric<bool>> NotificationsStatusChanged;

        public int PlayerLevel { get; private set; } = 1;

        public bool IsEnabledMusic { get; private set; } = true;

        public bool IsNotificationsEnabled
        {
            get { return _isNotificationsEnabled; }
            set
            {
                _isNotificationsEnabled = value;
                NotificationsStatusChanged?.Invoke(this, new EventArgsGeneric<bool>(value));
            }
        }

        public MapNames CurrentLocation => _storyLocationsModel.CurrentLocation;
    }
}
