using System;

namespace Match3Museum
{
    /// <summary>
    /// The main chain's level: the player's level, its data file named gd_level_NNNN.
    /// </summary>
    public class LevelInfoHolder : ILevelInfoHolder
    {
        private const string LevelNamePrefix = "gd_level_";

        private readonly IPlayerProgress _playerProgress;

        public LevelInfoHolder(IPlayerProgress playerProgress)
        {
            _playerProgress = playerProgress;
            _playerProgress.LevelChanged += HandleLevelChanged;
        }

        public event EventHandler Changed;

        public string LevelName => LevelNamePrefix + GetLevelNumber().ToString("D4");

        public LevelChainType LevelChainType => LevelChainType.Main;

        public int GetLevelNumber()
        {
            return _playerProgress.PlayerLevel + 1;
        }

        private void HandleLevelChanged(object sender, EventArgs e)
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }
}
