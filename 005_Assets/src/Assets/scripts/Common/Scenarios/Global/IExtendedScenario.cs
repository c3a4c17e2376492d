/*
 * Bundles an IScenario with a condition and a priority, and adds a Validate call.
 */
using Assets.scripts.Common.Scenarios.Global.Conditions;
using Assets.scripts.Common.Scenarios.Global.Priority;

namespace Assets.scripts.Common.Scenarios.Global
{
    public interface IExtendedScenario
    {
        IScenario Scenario { get; }
        IScenarioCondition Condition { get; }
        ScenarioPriority Priority { get; }
        void Validate();
    }
}
