/*
 * Builds a scenario whose only step is a pooled wait command given the time, with an id that
 * embeds the time; for example, 2 gives wait_for_2.
 */
using System.Collections.Generic;
using Assets.scripts.Common.Scenarios.Global.Commands;
using Common;

namespace Assets.scripts.Common.Scenarios.Global.Scenarios
{
    public class JustWaitScenario : CompositeScenario
    {
        public JustWaitScenario(IPoolManager poolManager, float time) :
            base(new ScenarioId("wait_for_" + time),
                 new List<IScenarioCommand>()
                 {
                    poolManager.Create<WaitScenarioCommand>(time)
                 })
        {
        }
    }

}
