using System;

namespace Match3Museum
{
    public interface IPlayerProgress
    {
        event EventHandler AudioSettingsChanged;

        event EventHandler LevelChanged;

        int PlayerLevel { get; }

        bool IsEnabledMusic { get; }

        /// <summary>
        /// The map the player was on; none when no map was ever loaded.
        /// </summary>
        MapNames CurrentLocation { get; }
    }
}
