/*
 * Condition that holds while no active celebration is in its ending or dispose state. It listens
 * to changes of the active celebration set and recomputes CanExecute on each change. The handler
 * is attached before the base StartListen and detached after the base StopListen.
 */
using System.Linq;
using Assets.scripts.Common.States;

namespace Assets.scripts.Common.Scenarios.Global.Conditions
{
    public class NoCelebrationsInEndingStateCondition : ScenarioCondition
    {
        private readonly IImprovedCelebrationsManager _improvedCelebrationsManager;

        public NoCelebrationsInEndingStateCondition(IImprovedCelebrationsManager improvedCelebrationsManager)
        {
            _improvedCelebrationsManager = improvedCelebrationsManager;
        }

        public override void StartListen()
        {
            _improvedCelebrationsManager.ActiveCelebrationsChanged += HandleActiveCelebrationChanged;
            base.StartListen();
        }

        public override void StopListen()
        {
            base.StopListen();
            _improvedCelebrationsManager.ActiveCelebrationsChanged -= HandleActiveCelebrationChanged;
        }

        protected override void CheckExecuteStatus()
        {
            // Any single celebration in Ending or Dispose blocks the condition. An empty active
            // list gives Any false, so CanExecute is true.
            var anyCelebration = _improvedCelebrationsManager.ActiveCelebrations.Any(t => t.CurrentState == CelebrationStates.Ending || t.CurrentState == CelebrationStates.Dispose);
            CanExecute = !anyCelebration;
        }

        private void HandleActiveCelebrationChanged(object sender, System.EventArgs e)
        {
            CheckExecuteStatus();
        }
    }
}
