/*
 * Reports a scenario condition as executable while the actions manager is initialized. CanExecute
 * is refreshed from the manager's Initialized flag whenever its InitializedStateChanged event
 * fires between StartListen and StopListen.
 */
using Common.Scenarios;

namespace Assets.scripts.Common.Scenarios.Global.Conditions
{
    public class ActionsManagerInitializedCondition : ScenarioCondition
    {
        private readonly Match3Museum.IActionsManager _actionsManager;

        public ActionsManagerInitializedCondition(Match3Museum.IActionsManager actionsManager)
        {
            _actionsManager = actionsManager;
        }

        /// <summary>
        /// The event's bool payload is ignored; the state is re-read from the manager, so the event
        /// path and the direct check always agree.
        /// </summary>
        private void HandleInitializedStateChanged(object sender, global::Common.EventArgsGeneric<bool> eventArgsGeneric)
        {
            CheckExecuteStatus();
        }

        public override void StartListen()
        {
            _actionsManager.InitializedStateChanged += HandleInitializedStateChanged;
            base.StartListen();
        }

        public override void StopListen()
        {
            base.StopListen();
            _actionsManager.InitializedStateChanged -= HandleInitializedStateChanged;
        }

        protected override void CheckExecuteStatus()
        {
            CanExecute = _actionsManager.Initialized;
        }
    }
}
