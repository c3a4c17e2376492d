/*
 * Creates a scenario condition from a ScenarioConditionType and string parameters; CurrentLocation
 * is the only type other than Unknown.
 */
namespace Assets.scripts.Common.Scenarios.Global.Conditions.ConfigConditions
{
    public enum ScenarioConditionType
    {
        Unknown,
        CurrentLocation
    }

    public interface IScenarioConditionsFactory
    {
        IScenarioCondition Create(ScenarioConditionType type, string[] parameters);
    }
}
