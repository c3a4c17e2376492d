using System;

namespace Match3Museum
{
    public class PlayerProgress : IPlayerProgress
    {
        public event EventHandler AudioSettingsChanged;

        public int PlayerLevel { get; private set; } = 1;

        public bool IsEnabledMusic { get; private set; } = true;
    }
}
