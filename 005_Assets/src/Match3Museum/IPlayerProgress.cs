using System;

namespace Match3Museum
{
    public interface IPlayerProgress
    {
        event EventHandler AudioSettingsChanged;

        event EventHandler LevelChanged;

        int PlayerLevel { get; }

        bool IsEnabledMusic { get; }
    }
}
