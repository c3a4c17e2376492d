/*
 * A condition that can start and stop listening and be validated. It exposes CanExecute and
 * reports changes to its flag with a bool.
 */
using System;
using Common;

namespace Assets.scripts.Common.Scenarios.Global.Conditions
{
    public interface IScenarioCondition
    {
        event EventHandler<EventArgsGeneric<bool>> ExecuteFlagChanged;

        void StartListen();
        void StopListen();

        bool CanExecute { get; }

        void Validate();
    }
}
