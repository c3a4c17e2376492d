/*
 * A scenario condition that is true while the field's LastMovedState is false. It is re-evaluated
 * each time the field raises LastMovedStateChanged.
 */
using Common;
using Match3;

namespace Assets.scripts.Common.Scenarios.Global.Conditions {
    public class NoActionsOnLevelCondition : ScenarioCondition {
        private readonly IFieldManager _fieldManager;

        public NoActionsOnLevelCondition(IFieldManager fieldManager) {
            _fieldManager = fieldManager;
        }

        public override void StartListen() {
            _fieldManager.LastMovedStateChanged += HandleLastMovedStateChanged;
            base.StartListen();
        }

        private void HandleLastMovedStateChanged(object sender, EventArgsGeneric<bool> e) {
            CheckExecuteStatus();
        }

        public override void StopListen() {
            base.StopListen();
            _fieldManager.LastMovedStateChanged -= HandleLastMovedStateChanged;
        }

        protected override void CheckExecuteStatus() {
            // Reads the field's property directly rather than the event's payload, so it reflects
            // the state at the time of the check.
            CanExecute = !_fieldManager.LastMovedState;
        }
    }
}
