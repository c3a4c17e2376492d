/*
 * Scenario kinds: Unknown is zero, then Visual and Tutorial.
 */
namespace Assets.scripts.Common.Scenarios.Global
{
    public enum ScenarioType
    {
        Unknown,
        Visual,
        Tutorial
    }
}
