/*
 * Check that passes by PassedWith on the player's current level and signals OnChanged whenever the
 * progress raises LevelChanged, between Subscribe and Unsubscribe.
 */
using System;

namespace Match3Museum
{
    /// <summary>
    /// Compares the player's level with the configured value.
    /// </summary>
    public class LevelCheck : CheckBase
    {
        private readonly IPlayerProgress _playerProgress;

        public LevelCheck(IPlayerProgress playerProgress, CheckData checkData) : base(checkData)
        {
            _playerProgress = playerProgress;
        }

        private void PlayerProgressOnLevelChanged(object sender, EventArgs e)
        {
            OnChanged();
        }

        public override bool Passed()
        {
            // The level is read fresh on each call, so the result is never cached.
            return PassedWith(_playerProgress.PlayerLevel);
        }

        public override void Subscribe()
        {
            _playerProgress.LevelChanged += PlayerProgressOnLevelChanged;
        }

        public override void Unsubscribe()
        {
            _playerProgress.LevelChanged -= PlayerProgressOnLevelChanged;
        }
    }
}
