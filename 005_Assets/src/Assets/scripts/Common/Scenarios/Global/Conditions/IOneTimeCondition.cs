/*
 * Exposes an IsValid flag for a one-time condition.
 */
namespace Assets.scripts.Common.Scenarios.Global.Conditions
{
    public interface IOneTimeCondition
    {
        bool IsValid { get; }
    }
}
