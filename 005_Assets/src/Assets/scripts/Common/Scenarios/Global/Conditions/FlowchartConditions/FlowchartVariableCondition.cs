/*
 * Abstract base that stores a flowchart, a variable name and a comparison operator for derived
 * conditions. It adds no listening or status evaluation of its own.
 */
using Fungus;

namespace Assets.scripts.Common.Scenarios.Global.Conditions.FlowchartConditions
{
    public abstract class FlowchartVariableCondition : ScenarioCondition
    {
        protected readonly IFlowchart _flowchart;
        protected readonly string _variableName;
        protected readonly CompareOperator _compareOperator;

        protected FlowchartVariableCondition(IFlowchart flowchart,
            CompareOperator compareOperator, string variableName)
        {
            _flowchart = flowchart;
            _variableName = variableName;
            _compareOperator = compareOperator;
        }
    }
}
