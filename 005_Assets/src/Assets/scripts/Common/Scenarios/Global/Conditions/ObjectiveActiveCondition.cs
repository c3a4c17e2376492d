/*
 * Reports whether an objective of a given type is currently active. The manager is queried for
 * that type whenever it raises AddedObjective.
 */
using Common;
using Match3Museum;

namespace Assets.scripts.Common.Scenarios.Global.Conditions
{
    public class ObjectiveActiveCondition : ScenarioCondition
    {
        private readonly IObjectivesManager _objectivesManager;

        private readonly string _objectiveType;

        public ObjectiveActiveCondition(IObjectivesManager objectivesManager, string objectiveType)
        {
            _objectivesManager = objectivesManager;
            _objectiveType = objectiveType;
        }

        public override void StartListen()
        {
            _objectivesManager.AddedObjective += HandleObjectiveAdded;
            base.StartListen();
        }

        /// <summary>
        /// Only additions trigger a recheck, and the added objective in the payload is not
        /// inspected.
        /// </summary>
        private void HandleObjectiveAdded(object sender, EventArgsGeneric<IObjective> e)
        {
            CheckExecuteStatus();
        }

        public override void StopListen()
        {
            base.StopListen();
            _objectivesManager.AddedObjective -= HandleObjectiveAdded;
        }

        protected override void CheckExecuteStatus()
        {
            // Active means the manager returns a non-null current objective for this type string.
            CanExecute = _objectivesManager.GetCurrentObjective(_objectiveType) != null;
        }
    }
}
