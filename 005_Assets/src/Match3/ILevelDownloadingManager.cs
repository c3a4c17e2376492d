/*
 * Declares level loading by name with its announcements: LoadingStarted first, then
 * BeforeLevelLoaded and AfterLevelLoaded, each carrying the decoded level data, the level name and
 * its chain.
 */
using System;
using System.Collections.Generic;
using Common;
using Match3Museum;

namespace Match3
{
    public interface ILevelDownloadingManager
    {
        event EventHandler LoadingStarted;

        event EventHandler<EventArgsGeneric<Dictionary<string, object>, string, LevelChainType>> BeforeLevelLoaded;

        event EventHandler<EventArgsGeneric<Dictionary<string, object>, string, LevelChainType>> AfterLevelLoaded;

        bool LoadingInProgress { get; }

        /// <summary>
        /// The chain of the level last loaded.
        /// </summary>
        LevelChainType ChainType { get; }

        /// <summary>
        /// The chain given here, None by default, becomes ChainType.
        /// </summary>
        void LoadLevel(string levelName, LevelChainType chainType = LevelChainType.None);
    }
}
