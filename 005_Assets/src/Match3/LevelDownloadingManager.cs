/*
 * Loading is synchronous within one call. It marks loading and raises LoadingStarted, reads the
 * text asset and hands it to the level config. It then clears the flag and raises
 * BeforeLevelLoaded and AfterLevelLoaded with the same arguments.
 */
using System;
using System.Collections.Generic;
using Common;
using Match3Museum;
using UnityEngine;

namespace Match3
{
    /// <summary>
    /// Loads a level's data file from Resources/Levels into the level config.
    /// </summary>
    public class LevelDownloadingManager : ILevelDownloadingManager
    {
        private const string LevelsPath = "Levels/";

        private readonly ILevelConfig _levelConfig;

        public event EventHandler LoadingStarted;
        public event EventHandler<EventArgsGeneric<Dictionary<string, object>, string, LevelChainType>> BeforeLevelLoaded;
        public event EventHandler<EventArgsGeneric<Dictionary<string, object>, string, LevelChainType>> AfterLevelLoaded;

        public LevelDownloadingManager(ILevelConfig levelConfig)
        {
            _levelConfig = levelConfig;
        }

        public bool LoadingInProgress { get; private set; }

        public LevelChainType ChainType { get; private set; }

        public void LoadLevel(string levelName, LevelChainType chainType = LevelChainType.None)
        {
            // The chain is set before LoadingStarted is raised, so its listeners already see the
            // new chain.
            ChainType = chainType;
            LoadingInProgress = true;
            LoadingStarted?.Invoke(this, EventArgs.Empty);
            // A missing asset makes Resources.Load return null, so this line throws before the
            // config is loaded.
            var text = Resources.Load<TextAsset>(LevelsPath + levelName).text;
            _levelConfig.Load(text);
            LoadingInProgress = false;
            // The text is decoded again here, so listeners receive their own dictionary rather
            // than the config's parse; both events share this one args object.
            var args = new EventArgsGeneric<Dictionary<string, object>, string, LevelChainType>((Dictionary<string, object>)MiniJSON.jsonDecode(text), levelName, ChainType);
            BeforeLevelLoaded?.Invoke(this, args);
            AfterLevelLoaded?.Invoke(this, args);
        }
    }
}
