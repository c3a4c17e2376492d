/*
 * A lock object known only by its ScenarioLockTypes kind.
 */
namespace Assets.scripts.Common.Scenarios.Global.Locks
{
    public interface IScenarioLock
    {
        ScenarioLockTypes LockType { get; }
    }
}
