/*
 * Tracks IScenarioLock objects as they are added and removed. It reports a locked state per lock
 * type and an overall busy flag, and raises an event for changes to each.
 */
using Common;
using System;

namespace Assets.scripts.Common.Scenarios.Global.Locks
{
    public enum ScenarioLockTypes
    {
        Unknown,
        Flowchart,
        Scenarios
    }

    public interface IScenariosLocker
    {
        event EventHandler<EventArgsGeneric<ScenarioLockTypes, bool>> LockedStateChanged;
        event EventHandler<EventArgsGeneric<bool>> BusyStateChanged;

        bool IsBusy { get; }
        bool IsLockedForType(ScenarioLockTypes type);

        void AddLocker(IScenarioLock locker);
        void RemoveLocker(IScenarioLock locker);
    }
}
