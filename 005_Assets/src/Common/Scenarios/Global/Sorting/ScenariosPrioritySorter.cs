/*
 * Reorders scenarios by Priority, highest first.
 */
using Assets.scripts.Common.Scenarios.Global;
using System.Collections.Generic;
using System.Linq;

namespace Common.Scenarios.Global.Sorting
{
    public class ScenariosPrioritySorter : ISorter<IExtendedScenario>
    {
        public ScenariosPrioritySorter()
        {
        }

        public void Sort(ref List<IExtendedScenario> scenarios)
        {
            // The ref parameter is reassigned to a new list. OrderByDescending is stable, so equal
            // priorities keep their earlier relative order.
            scenarios = scenarios.OrderByDescending(s => s.Priority).ToList();
        }
    }
}
