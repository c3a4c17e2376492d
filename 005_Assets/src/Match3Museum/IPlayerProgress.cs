using System;

namespace Match3Museum
{
    public interface IPlayerProgress
    {
        event EventHandler AudioSettingsChanged;

        int PlayerLevel { get; }

        bool IsEnabledMusic { get; }
    }
}
