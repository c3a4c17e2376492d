using System;
using Common;

namespace Match3Museum
{
    public interface IPlayerProgress
    {
        event EventHandler AudioSettingsChanged;

        event EventHandler BeforeLevelChanged;

        /// <summary>
        /// Raised on every set of PlayerLevel, also with the same value.
        /// </summary>
        event EventHandler LevelChanged;

        event EventHandler RandomLevelChanged;

        event EventHandler CurrentTaskChanged;

        event EventHandler<EventArgsGeneric<bool>> NotificationsStatusChanged;

        /// <summary>
        /// The number of main levels completed.
        /// </summary>
        int PlayerLevel { get; set; }

        int PlayerRandomLevel { get; set; }

        bool IsPlayerRandomLevelGenerationNeeded { get; set; }

        int Chapter { get; }

        bool IsEnabledMusic { get; }

        bool IsNotificationsEnabled { get; set; }

        /// <summary>
        /// The map the player was on; none when no map was ever loaded.
        /// </summary>
        MapNames CurrentLocation { get; }

        /// <summary>
        /// The saved position of the story flowchart; an empty block name when none was saved.
        /// </summary>
        ExecutingBlockInfo CurrentExecutingBlocks { get; }

        void SetCurrentTask(string objectiveType, StoryChainType chainType);

        /// <summary>
        /// Null while no task of the chain was set.
        /// </summary>
        string GetCurrentTask(StoryChainType chainType);
    }
}
