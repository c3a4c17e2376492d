using System;
using Match3;

namespace Match3Museum
{
    /// <summary>
    /// Reached once the player's level gets to the last level of the game (max_level of the
    /// common level config).
    /// </summary>
    public class MaxLevelUIRestriction : IMaxLevelUIRestriction
    {
        private readonly IPlayerProgress _playerProgress;
        private readonly ICommonLevelConfig _commonLevelConfig;

        public MaxLevelUIRestriction(IPlayerProgress playerProgress, ICommonLevelConfig commonLevelConfig)
        {
            _playerProgress = playerProgress;
            _commonLevelConfig = commonLevelConfig;
        }

        public event EventHandler MaxLevelReached;

        public bool IsMaxLevelReached => _playerProgress.PlayerLevel >= _commonLevelConfig.MaxLevel;

        public void Listen()
        {
            _playerProgress.LevelChanged += HandleLevelChanged;
        }

        private void HandleLevelChanged(object sender, EventArgs e)
        {
            if (IsMaxLevelReached)
            {
                MaxLevelReached?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
