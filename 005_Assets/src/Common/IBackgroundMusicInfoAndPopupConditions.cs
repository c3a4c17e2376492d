/*
 * Declares background music info with clip names and a key, a factory that builds scenario
 * conditions from a type plus string parameters, and the popup condition types.
 */
namespace Common
{
    public interface IBackgroundMusicInfo
    {
        string[] ClipNames { get; }

        string GenerateClip(bool continuePlaying);

        string Key { get; }
    }

    public interface IPopupConditionsFactory
    {
        Assets.scripts.Common.Scenarios.Global.Conditions.IScenarioCondition Create(PopupConditionType type, string[] parameters);
    }

    public enum PopupConditionType
    {
        Unknown,
        CurrentLocation
    }
}
