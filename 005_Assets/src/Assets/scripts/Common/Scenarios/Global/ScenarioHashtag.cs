/*
 * Hashtags a scenario can carry; None is the zero default.
 */
namespace Assets.scripts.Common.Scenarios.Global
{
    public enum ScenarioHashtag
    {
        None,
        CanDoObjective
    }
}
