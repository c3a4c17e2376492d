using System;

namespace Match3Museum
{
    public interface IPlayerProgress
    {
        event EventHandler AudioSettingsChanged;

        /// <summary>
        /// Raised on every set of PlayerLevel, also with the same value.
        /// </summary>
        event EventHandler LevelChanged;

        event EventHandler RandomLevelChanged;

        /// <summary>
        /// The number of main levels completed.
        /// </summary>
        int PlayerLevel { get; set; }

        int PlayerRandomLevel { get; set; }

        bool IsPlayerRandomLevelGenerationNeeded { get; set; }

        int Chapter { get; }

        bool IsEnabledMusic { get; }

        /// <summary>
        /// The map the player was on; none when no map was ever loaded.
        /// </summary>
        MapNames CurrentLocation { get; }
        void SetCurrentTask(string objectiveType, StoryChainType chainType);
    }
}
