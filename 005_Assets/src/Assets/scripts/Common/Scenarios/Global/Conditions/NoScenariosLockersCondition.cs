/*
 * Condition that allows execution only while the scenarios locker is not busy, re-evaluating
 * CanExecute whenever the locker reports a lock state change. StartListen subscribes before
 * calling the base, and StopListen unsubscribes after it, so the handler stays attached for the
 * whole listening period.
 */
#region

using Assets.scripts.Common.Scenarios.Global.Locks;
using Common;

#endregion

namespace Assets.scripts.Common.Scenarios.Global.Conditions
{
    public class NoScenariosLockersCondition : ScenarioCondition
    {
        private readonly IScenariosLocker _locker;

        public NoScenariosLockersCondition(IScenariosLocker locker)
        {
            _locker = locker;
        }

        public override void StartListen()
        {
            _locker.LockedStateChanged += HandleLockedStateChanged;
            base.StartListen();
        }

        public override void StopListen()
        {
            base.StopListen();
            _locker.LockedStateChanged -= HandleLockedStateChanged;
        }

        protected override void CheckExecuteStatus()
        {
            CanExecute = !_locker.IsBusy;
        }

        private void HandleLockedStateChanged(object sender, EventArgsGeneric<ScenarioLockTypes, bool> e)
        {
            CheckExecuteStatus();
        }
    }
}
