/*
 * Marks the condition executable once the objectives manager reports the objective with the given
 * type string as finished. While listening, it checks again after each objective finishes. The
 * check goes by type, not by the objective passed in the event.
 */
using Assets.scripts.Common.Scenarios.Global.Conditions;
using Common;

namespace Match3Museum {
    public class ObjectiveCompletedCondition : ScenarioCondition {
        private readonly IObjectivesManager _objectivesManager;
        private readonly string _objectiveType;

        public ObjectiveCompletedCondition(IObjectivesManager objectivesManager, string objectiveType) {
            _objectivesManager = objectivesManager;
            _objectiveType = objectiveType;
        }

        public override void StartListen() {
            base.StartListen();
            _objectivesManager.AfterObjectiveFinished += HandleObjectiveCompleted;
            // Covers an objective finished before listening started, which would fire no further
            // event.
            CheckExecuteStatus();
        }

        public override void StopListen() {
            base.StopListen();
            _objectivesManager.AfterObjectiveFinished -= HandleObjectiveCompleted;
        }

        private void HandleObjectiveCompleted(object sender, EventArgsGeneric<IObjective> e) {
            CheckExecuteStatus();
        }

        protected override void CheckExecuteStatus() {
            CanExecute = _objectivesManager.IsObjectiveFinished(_objectiveType);
        }
    }
}
