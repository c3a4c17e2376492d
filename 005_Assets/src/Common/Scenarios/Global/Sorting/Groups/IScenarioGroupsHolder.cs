/*
 * Finds the scenarios group for a ScenarioId.
 */
using Assets.scripts.Common.Scenarios.Global;

namespace Common.Scenarios.Global.Sorting.Groups
{
    public interface IScenarioGroupsHolder
    {
        ScenariosGroup FindGroundForId(ScenarioId id);
    } 
}
