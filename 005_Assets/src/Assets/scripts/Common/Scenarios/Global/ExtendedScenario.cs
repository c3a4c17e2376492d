/*
 * Bundles a scenario with the condition that gates it and its priority. The shorter constructors
 * fill in an EmptyCondition and ScenarioPriority.Default, so those two values are only null if a
 * caller passes null; Validate just delegates to the condition.
 */
#region

using Assets.scripts.Common.Scenarios.Global.Conditions;
using Assets.scripts.Common.Scenarios.Global.Priority;

#endregion

namespace Assets.scripts.Common.Scenarios.Global
{
    public class ExtendedScenario : IExtendedScenario
    {
        public ExtendedScenario(IScenario scenario, IScenarioCondition condition) : this(scenario, condition, ScenarioPriority.Default)
        {
        }

        public ExtendedScenario(IScenario scenario) : this(scenario, new EmptyCondition(), ScenarioPriority.Default)
        {
        }

        public ExtendedScenario(IScenario scenario, ScenarioPriority priority) : this(scenario, new EmptyCondition(), priority)
        {
        }

        /// <summary>
        /// Arguments are stored as given without checks, so Validate relies on Condition being
        /// non-null.
        /// </summary>
        public ExtendedScenario(IScenario scenario, IScenarioCondition condition, ScenarioPriority priority)
        {
            Condition = condition;
            Scenario = scenario;
            Priority = priority;
        }

        public IScenarioCondition Condition
        {
            get; private set;
        }

        public IScenario Scenario
        {
            get; private set;
        }

        public ScenarioPriority Priority
        {
            get; private set;
        }

        public void Validate()
        {
            Condition.Validate();
        }
    }
}
