/*
 * Runs a named block of the flowchart and finishes the scenario step only when the flowchart
 * invokes the completion callback it was given.
 */
using Fungus;

namespace Assets.scripts.Common.Scenarios.Global.Commands
{
    public class PlayBlockInFlowchartScenarioCommand : AbstractBaseScenarioCommand
    {
        private readonly IFlowchart _flowchart;
        private readonly string _blockName;

        public PlayBlockInFlowchartScenarioCommand(IFlowchart flowchart, string blockName)
        {
            _flowchart = flowchart;
            _blockName = blockName;
        }

        public override void Execute()
        {
            // Finish is passed as the callback, so this step stays open while the block runs.
            _flowchart.ForceExecuteBlock(_blockName, 0, Finish);
        }
    }
}
