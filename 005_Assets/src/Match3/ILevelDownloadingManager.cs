using System;

namespace Match3
{
    public interface ILevelDownloadingManager
    {
        event EventHandler LoadingStarted;

        event EventHandler AfterLevelLoaded;

        bool LoadingInProgress { get; }

        void LoadLevel(string levelName);
    }
}
