/*
 * Condition that is always satisfied: each status check sets CanExecute to true.
 */
namespace Assets.scripts.Common.Scenarios.Global.Conditions
{
    public class EmptyCondition : ScenarioCondition
    {
        public EmptyCondition()
        {
        }

        protected override void CheckExecuteStatus()
        {
            CanExecute = true;
        }
    }
}
