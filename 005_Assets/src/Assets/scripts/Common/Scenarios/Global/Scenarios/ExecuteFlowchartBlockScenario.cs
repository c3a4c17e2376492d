using System.Collections.Generic;
using Assets.scripts.Common.Scenarios.Global.Commands;
using Common;

namespace Assets.scripts.Common.Scenarios.Global.Scenarios
{
    /// <summary>
    /// Plays the named flowchart block and ends when the block does.
    /// </summary>
    public class ExecuteFlowchartBlockScenario : CompositeScenario
    {
        public ExecuteFlowchartBlockScenario(IPoolManager poolManager, string blockName) : base(
            new ScenarioId("execute_flowchart_block_" + blockName),
            new List<IScenarioCommand>
            {
                poolManager.Create<PlayBlockInFlowchartScenarioCommand>(blockName)
            })
        {
        }
    }
}
