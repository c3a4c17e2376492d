/*
 * Scenario with the id execute_commands_list whose only command is a
 * PlayCommandsSequenceScenarioCommand, taken from the pool manager and given the supplied command
 * sequence.
 */
using System.Collections.Generic;
using Common;
using Assets.scripts.Common.Scenarios.Global.Commands;

namespace Assets.scripts.Common.Scenarios.Global.Scenarios
{
    public class PlayCommandsSequenceScenario : CompositeScenario
    {
        public PlayCommandsSequenceScenario(IPoolManager poolManager, ProcessingSequenceCommands commands)
            : base(new ScenarioId("execute_commands_list"), new List<IScenarioCommand>
            {
                poolManager.Create<PlayCommandsSequenceScenarioCommand>(commands)
            })
        {
        }
    }
}
