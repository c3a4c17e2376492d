/*
 * Condition that holds once the objectives manager reports the objective of the given type as
 * finished. It rechecks after every finished-objective event, with the handler attached before the
 * base StartListen and detached after the base StopListen.
 */
using Match3Museum;

namespace Assets.scripts.Common.Scenarios.Global.Conditions
{
    public class ObjectiveCompletedCondition : ScenarioCondition
    {
        private readonly IObjectivesManager _objectivesManager;
        private readonly string _objectiveType;

        public ObjectiveCompletedCondition(IObjectivesManager objectivesManager, string objectiveType)
        {
            _objectivesManager = objectivesManager;
            _objectiveType = objectiveType;
        }

        public override void StartListen()
        {
            _objectivesManager.AfterObjectiveFinished += HandleObjectiveCompleted;
            base.StartListen();
        }

        public override void StopListen()
        {
            base.StopListen();
            _objectivesManager.AfterObjectiveFinished -= HandleObjectiveCompleted;
        }

        protected override void CheckExecuteStatus()
        {
            CanExecute = _objectivesManager.IsObjectiveFinished(_objectiveType);
        }

        /// <summary>
        /// The objective carried by the event is not inspected; the status is reread by the type
        /// string, so events for other objectives just recheck.
        /// </summary>
        private void HandleObjectiveCompleted(object sender, global::Common.EventArgsGeneric<IObjective> e)
        {
            CheckExecuteStatus();
        }
    }
}
