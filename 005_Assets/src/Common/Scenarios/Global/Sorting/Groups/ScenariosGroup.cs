/*
 * Holds the scenario ids that form one group. The list passed in is stored by reference, not
 * copied.
 */
using System.Collections.Generic;

namespace Common.Scenarios.Global.Sorting.Groups
{
    public class ScenariosGroup
    {
        public ScenariosGroup(List<Assets.scripts.Common.Scenarios.Global.ScenarioId> scenarioIds)
        {
            ScenarioIds = scenarioIds;
        }

        public List<Assets.scripts.Common.Scenarios.Global.ScenarioId> ScenarioIds { get; private set; }
    }
}
