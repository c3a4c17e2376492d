/*
 * Sets CanExecute by comparing a named integer flowchart variable with a fixed value, using the
 * given operator. It re-evaluates each time that variable raises Changed. StartListen resolves and
 * hooks the variable before the base class runs the first check, and StopListen unhooks it.
 */
using Common;
using Fungus;

namespace Assets.scripts.Common.Scenarios.Global.Conditions.FlowchartConditions
{
    public class FlowchartIntVariableCondition : FlowchartVariableCondition
    {
        private readonly int _value;
        private VariableBase<int> _variable;

        public FlowchartIntVariableCondition(IFlowchart flowchart, CompareOperator compareOperator, string variableName, int value)
            : base(flowchart, compareOperator, variableName)
        {
            _value = value;
        }

        public override void StartListen()
        {
            // The variable is hooked as soon as it is resolved; base.StartListen then evaluates
            // the current value.
            _variable = _flowchart.GetVariable(_variableName) as VariableBase<int>;
            _variable.Changed += HandleVariableChanged;

            base.StartListen();
        }

        private void HandleVariableChanged(object sender, EventArgsGeneric<int> e)
        {
            CheckExecuteStatus();
        }

        public override void StopListen()
        {
            base.StopListen();
            _variable.Changed -= HandleVariableChanged;
        }

        protected override void CheckExecuteStatus()
        {
            CanExecute = EvaluateCondition();
        }

        private bool EvaluateCondition()
        {
            // Only an IntegerVariable is compared; for any other variable the result stays false.
            IntegerVariable intVar = _variable as IntegerVariable;

            bool result = false;
            if (intVar != null)
            {
                result = intVar.Evaluate(_compareOperator, _value);
            }

            return result;
        }
    }
}
