/*
 * Reorders a scenario list so members of the same group sit next to each other. Walking left to
 * right, for each scenario in a group it pulls the first later member of that group into the next
 * slot. Scenarios with no group are left where they are.
 */
using Assets.scripts.Common.Scenarios.Global;
using Common.Scenarios.Global.Sorting.Groups;
using System.Collections.Generic;

namespace Common.Scenarios.Global.Sorting
{
    public class ScenarioGroupsSorter : ISorter<IExtendedScenario>
    {
        private readonly IScenarioGroupsHolder _groupsHolder;

        public ScenarioGroupsSorter(IScenarioGroupsHolder groupsHolder)
        {
            _groupsHolder = groupsHolder;
        }

        public void Sort(ref List<IExtendedScenario> scenarios)
        {
            for (int i = 0; i < scenarios.Count; i++)
            {
                var currentScenarioGroup = _groupsHolder.FindGroundForId(scenarios[i].Scenario.Id);
                if (currentScenarioGroup == null)
                {
                    continue;
                }
                // The search starts at i + 2 because i + 1 is the slot being filled. For example,
                // [A, X, B, A2] with A and A2 in one group: at i = 0, j = 3 matches, so slots 1
                // and 3 swap, giving [A, A2, B, X].
                for (int j = i + 2; j < scenarios.Count; j++)
                {
                    var nextScenarioGroup = _groupsHolder.FindGroundForId(scenarios[j].Scenario.Id);
                    // Groups are compared with ==, which for this class compares references, so
                    // the holder must return the same instance for ids of one group.
                    if (nextScenarioGroup == currentScenarioGroup)
                    {
                        IExtendedScenario temp = scenarios[i + 1];
                        scenarios[i + 1] = scenarios[j];
                        scenarios[j] = temp;
                        break;
                    }
                }
            }
        }
    }
}
