using System;

namespace Match3Museum
{
    public class PlayerProgress : IPlayerProgress
    {
        public event EventHandler AudioSettingsChanged;

        public event EventHandler LevelChanged;

        public int PlayerLevel { get; private set; } = 1;

        public bool IsEnabledMusic { get; private set; } = true;
    }
}
