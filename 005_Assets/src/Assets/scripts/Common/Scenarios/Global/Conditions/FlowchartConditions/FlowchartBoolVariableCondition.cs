/*
 * Sets CanExecute by comparing a named boolean flowchart variable with a fixed value, using the
 * given operator, and re-evaluates whenever that variable raises Changed. StartListen resolves and
 * hooks the variable before the base class runs the first check, and StopListen unhooks it.
 */
using Common;
using Fungus;
using UnityEngine;

namespace Assets.scripts.Common.Scenarios.Global.Conditions.FlowchartConditions
{
    public class FlowchartBoolVariableCondition : FlowchartVariableCondition
    {
        private readonly bool _value;
        private VariableBase<bool> _variable;

        public FlowchartBoolVariableCondition(IFlowchart flowchart, CompareOperator compareOperator, string variableName, bool value)
            : base(flowchart, compareOperator, variableName)
        {
            _value = value;
        }

        public override void StartListen()
        {
            // If the name is missing or the variable is not a VariableBase<bool>, this is null: an
            // error is logged, no handler is attached, and evaluation then gives false.
            _variable = _flowchart.GetVariable(_variableName) as VariableBase<bool>;
            if (_variable == null)
            {
                Debug.LogError("Variable was not found: " + _variableName);
            }
            else
            {
                _variable.Changed += HandleVariableChanged;
            }

            base.StartListen();
        }

        private void HandleVariableChanged(object sender, EventArgsGeneric<bool> e)
        {
            CheckExecuteStatus();
        }

        public override void StopListen()
        {
            base.StopListen();
            if (_variable != null)
            {
                _variable.Changed -= HandleVariableChanged;
            }
        }

        protected override void CheckExecuteStatus()
        {
            CanExecute = EvaluateCondition();
        }

        private bool EvaluateCondition()
        {
            // Only a BooleanVariable can be compared; any other VariableBase<bool> gives false.
            BooleanVariable boolVar = _variable as BooleanVariable;

            bool result = false;
            if (boolVar != null)
            {
                result = boolVar.Evaluate(_compareOperator, _value);
            }

            return result;
        }
    }
}
