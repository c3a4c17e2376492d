using System;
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
        public event EventHandler AfterLevelLoaded;

        public LevelDownloadingManager(ILevelConfig levelConfig)
        {
            _levelConfig = levelConfig;
        }

        public bool LoadingInProgress { get; private set; }

        public void LoadLevel(string levelName)
        {
            LoadingInProgress = true;
            LoadingStarted?.Invoke(this, EventArgs.Empty);
            _levelConfig.Load(Resources.Load<TextAsset>(LevelsPath + levelName).text);
            LoadingInProgress = false;
            AfterLevelLoaded?.Invoke(this, EventArgs.Empty);
        }
    }
}
