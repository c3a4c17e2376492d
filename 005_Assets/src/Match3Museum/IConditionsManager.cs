/*
 * Declares a registry that links an IScenarioCondition to an Action.
 */
using System;
using Assets.scripts.Common.Scenarios.Global.Conditions;

namespace Match3Museum
{
    public interface IConditionsManager
    {
        void AddAction(IScenarioCondition scenarioCondition, Action action);
    }
}
