/*
 * A scenario condition that is true only when the current level number and level chain both equal
 * the values given at construction. It re-evaluates each time the level info holder raises
 * Changed.
 */
using System;
using Match3;
using Match3Museum;

namespace Assets.scripts.Common.Scenarios.Global.Conditions {
    public class Match3LevelCondition : ScenarioCondition {
        private readonly ILevelInfoHolder _levelInfoHolder;
        private readonly LevelChainType _levelChainType;
        private readonly int _levelNumber;

        public Match3LevelCondition(ILevelInfoHolder levelInfoHolder, LevelChainType levelChainType, int levelNumber) {
            _levelInfoHolder = levelInfoHolder;
            _levelChainType = levelChainType;
            _levelNumber = levelNumber;
        }

        public override void StartListen() {
            _levelInfoHolder.Changed += HandleLevelChanged;
            base.StartListen();
        }

        private void HandleLevelChanged(object sender, EventArgs e) {
            CheckExecuteStatus();
        }

        public override void StopListen() {
            base.StopListen();
            _levelInfoHolder.Changed -= HandleLevelChanged;
        }

        protected override void CheckExecuteStatus() {
            // Both parts must match. For example, with levelNumber 5 and BonusValentine, level 5
            // of a different chain gives false, and level 6 of BonusValentine also gives false.
            CanExecute = _levelNumber == _levelInfoHolder.GetLevelNumber() && _levelChainType == _levelInfoHolder.LevelChainType;
        }
    }
}
