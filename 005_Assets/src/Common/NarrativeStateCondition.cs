/*
 * A scenario condition that can execute while the narrative states model reports the configured
 * state, re-evaluated on each Changed event between StartListen and StopListen.
 */
using Assets.scripts.Common.Scenarios.Global.Conditions;
using Assets.scripts.Common.States.Narrative;
using Match3Museum;

namespace Common {
    public class NarrativeStateCondition : ScenarioCondition {
        private readonly INarrativeStatesModel _narrativeStatesModel;
        private readonly NarrativeStateTypes _state;

        public NarrativeStateCondition(INarrativeStatesModel narrativeStatesModel, NarrativeStateTypes state) {
            _narrativeStatesModel = narrativeStatesModel;
            _state = state;
        }

        public override void StartListen() {
            base.StartListen();

            _narrativeStatesModel.Changed += HandleNarrativeStateChanged;
            // Evaluating at once sets CanExecute from the current state instead of waiting for the
            // next change.
            CheckExecuteStatus();
        }

        public override void StopListen() {
            base.StopListen();
            // After unsubscribing, CanExecute keeps its last value.
            _narrativeStatesModel.Changed -= HandleNarrativeStateChanged;
        }

        private void HandleNarrativeStateChanged(object sender, EventArgsGeneric<NarrativeStateTypes> e) {
            // The event payload is ignored, and CurrentType is read from the model directly.
            CheckExecuteStatus();
        }

        protected override void CheckExecuteStatus() {
            CanExecute = _narrativeStatesModel.CurrentType == _state;
        }
    }
}
