/*
 * A scenario condition that holds while the narrative states model's current type equals the state
 * given at construction. It checks again each time the model raises Changed between StartListen
 * and StopListen.
 */
using Assets.scripts.Common.States.Narrative;
using Common;

namespace Assets.scripts.Common.Scenarios.Global.Conditions
{
    public class NarrativeStateCondition : ScenarioCondition
    {
        private readonly INarrativeStatesModel _narrativeStatesModel;
        private readonly NarrativeStateTypes _state;

        public NarrativeStateCondition(INarrativeStatesModel narrativeStatesModel, NarrativeStateTypes state)
        {
            _narrativeStatesModel = narrativeStatesModel;
            _state = state;
        }

        public override void StartListen()
        {
            _narrativeStatesModel.Changed += HandleNarrativeStateChanged;

            base.StartListen();
        }

        public override void StopListen()
        {
            base.StopListen();

            // Detaching the handler stops the model from calling this condition after it stops
            // listening.
            _narrativeStatesModel.Changed -= HandleNarrativeStateChanged;
        }

        protected override void CheckExecuteStatus()
        {
            // Compares against the model's current type and ignores the event payload, so
            // CanExecute turns false again when the state moves away from the target.
            CanExecute = _narrativeStatesModel.CurrentType == _state;
        }

        private void HandleNarrativeStateChanged(object sender, EventArgsGeneric<NarrativeStateTypes> e)
        {
            CheckExecuteStatus();
        }
    }
}
