/*
 * Runs an action once, the first time its scenario condition reports true. Each registration wraps
 * the condition and action in a private pair object kept in a list. The pair subscribes to the
 * condition's flag changes and starts it listening. When the flag arrives as true, the pair
 * unsubscribes, invokes the action and signals Finished, and the manager then drops it.
 */
using System;
using System.Collections.Generic;
using Common;
using Assets.scripts.Common.Scenarios.Global.Conditions;

namespace Match3Museum
{
    public class ConditionsManager:IConditionsManager
    {
        private List<ActionAndCondition> _actionAndConditionList = new List<ActionAndCondition>();
        
        public void AddAction(IScenarioCondition condition, Action action)
        {
            var actionAndCondition = new ActionAndCondition(condition, action);
            // The pair is stored and the Finished handler attached before Activate, so a condition
            // that reports true during StartListen is still removed from the list.
            _actionAndConditionList.Add(actionAndCondition);
            actionAndCondition.Finished += ActionAndConditionOnFinished;
            
            actionAndCondition.Activate();
        }

        private void ActionAndConditionOnFinished(object sender, EventArgs eventArgs)
        {
            var actionAndCondition = sender as ActionAndCondition;
            actionAndCondition.Finished -= ActionAndConditionOnFinished;
            _actionAndConditionList.Remove(actionAndCondition);
        }

        private class ActionAndCondition
        {
            public IScenarioCondition ScenarioCondition { get; private set; }

            public Action Action { get; private set; }

            public ActionAndCondition(IScenarioCondition scenarioCondition, Action action)
            {
                ScenarioCondition = scenarioCondition;
                Action = action;
            }

            public event EventHandler Finished;

            public void Activate()
            {
                ScenarioCondition.ExecuteFlagChanged += HandleExecuteFlagChanged;
                ScenarioCondition.StartListen();
            }

            private void HandleExecuteFlagChanged(object sender, EventArgsGeneric<bool> e)
            {
                // False values are ignored; the pair keeps listening until a true one arrives.
                if (e.SomeObject)
                {
                    ScenarioCondition.ExecuteFlagChanged -= HandleExecuteFlagChanged;
                    Action.Invoke();
                    OnFinished();
                }
            }

            private void OnFinished()
            {
                var handler = Finished;
                if (handler != null) handler(this, EventArgs.Empty);
            }
        }
    }
}
