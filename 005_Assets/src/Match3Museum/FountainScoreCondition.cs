/*
 * Passes when the integer flowchart variable "fountainscore" satisfies the check data through
 * PassedWith, and calls OnChanged whenever that variable changes.
 */
using Common;
using Fungus;
using UnityEngine;

namespace Match3Museum
{
    public class FountainScoreCondition : CheckBase
    {
        private readonly IFlowchart _flowchart;
        private VariableBase<int> _variable;

        public FountainScoreCondition(IFlowchart flowchart, CheckData checkData) : base(checkData)
        {
            _flowchart = flowchart;
            // The variable is looked up only once. If it is missing or is not an int variable, the
            // field stays null, Passed returns false, and Subscribe and Unsubscribe do nothing.
            _variable = _flowchart.GetVariable("fountainscore") as VariableBase<int>;
        }

        public override bool Passed()
        {
            return _variable != null && PassedWith(_variable.Value);
        }

        public override void Subscribe()
        {
            if (_variable == null)
                return;
            _variable.Changed += HandleVariableChanged;
        }

        private void HandleVariableChanged(object sender, EventArgsGeneric<int> e)
        {
            OnChanged();
        }

        public override void Unsubscribe()
        {
            if (_variable == null)
                return;
            _variable.Changed -= HandleVariableChanged;
        }
    }
}
