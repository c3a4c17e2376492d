/*
 * Scenario condition that becomes executable once the player's level reaches a target number, and
 * re-evaluates whenever the progress object reports a level change.
 */
using System;

namespace Assets.scripts.Common.Scenarios.Global.Conditions
{
    public class PlayerReachedMatch3LevelCondition : ScenarioCondition
    {
        private readonly Match3Museum.IPlayerProgress _playerProgress;
        private readonly int _levelNumber;

        public PlayerReachedMatch3LevelCondition(Match3Museum.IPlayerProgress playerProgress, int levelNumber)
        {
            _playerProgress = playerProgress;
            _levelNumber = levelNumber;
        }

        public override void StartListen()
        {
            _playerProgress.LevelChanged += HandleLevelChanged;

            base.StartListen();
        }
        
        private void HandleLevelChanged(object sender, EventArgs e)
        {
            CheckExecuteStatus();
        }

        public override void StopListen()
        {
            base.StopListen();

            // Unsubscribing stops the progress object from calling this condition after listening
            // ends.
            _playerProgress.LevelChanged -= HandleLevelChanged;
        }

        protected override void CheckExecuteStatus()
        {
            // The condition is met when the level equals or exceeds the target. With a target of
            // 5, player level 5 or 6 sets CanExecute true and level 4 sets it false.
            CanExecute = _levelNumber <= _playerProgress.PlayerLevel;
        }
    }
}
