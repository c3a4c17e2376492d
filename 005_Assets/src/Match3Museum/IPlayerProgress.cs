using System;
using Common;

namespace Match3Museum
{
    public interface IPlayerProgress
    {
        event EventHandler AudioSettingsChanged;

        event EventHandler BeforeLevelChanged;

        event EventHandler LevelChanged;

        event EventHandler<EventArgsGeneric<bool>> NotificationsStatusChanged;

        int PlayerLevel { get; }

        bool IsEnabledMusic { get; }

        bool IsNotificationsEnabled { get; set; }

        /// <summary>
        /// The map the player was on; none when no map was ever loaded.
        /// </summary>
        MapNames CurrentLocation { get; }
    }
}
