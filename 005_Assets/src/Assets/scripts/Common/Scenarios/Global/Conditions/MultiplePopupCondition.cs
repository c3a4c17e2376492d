/*
 * Combines an ordered list of conditions into one that can execute only when every condition
 * passes, but it listens only to conditions up to and including the first failing one.
 * _currentConditions mirrors _conditions by index. It holds a condition while that condition is
 * started and subscribed, and null otherwise. Each child flag change re-runs CheckExecuteStatus,
 * which starts newly reached conditions and stops those beyond the first failure. Validate
 * suppresses these re-checks while it validates the children.
 */
using System.Collections.Generic;
using Common;

namespace Assets.scripts.Common.Scenarios.Global.Conditions
{
    public class MultiplePopupCondition : ScenarioCondition
    {
        private readonly List<IScenarioCondition> _conditions;

        private bool _validationInProgress;

        /// <summary>
        /// Keys are the indices 0 to Count-1 of _conditions; a null value means that condition is
        /// not started or subscribed.
        /// </summary>
        private readonly Dictionary<int, IScenarioCondition> _currentConditions = new Dictionary<int, IScenarioCondition>();
        public MultiplePopupCondition(List<IScenarioCondition> conditions)
        {
            _conditions = conditions;
            for (int i = 0; i < _conditions.Count; i++)
            {
                _currentConditions.Add(i, null);
            }
        }

        public override void StartListen()
        {
            // Stops at the first condition that cannot execute, so later conditions stay null
            // until the earlier ones pass.
            for (int i = 0; i < _conditions.Count; i++)
            {
                var condition = _conditions[i];
                condition.StartListen();
                condition.ExecuteFlagChanged += HandleExecuteFlagChanged;
                _currentConditions[i] = condition;
                if (!condition.CanExecute)
                {
                    break;
                }
            }
            base.StartListen();
        }

        public override void StopListen()
        {
            base.StopListen();
            // Only non-null entries were started, so only those are unsubscribed and stopped; the
            // entries themselves keep their values.
            foreach (var condition in _currentConditions)
            {
                if (condition.Value == null)
                {
                    continue;
                }
                condition.Value.ExecuteFlagChanged -= HandleExecuteFlagChanged;
                condition.Value.StopListen();
            }

        }

        private void HandleExecuteFlagChanged(object sender, EventArgsGeneric<bool> e)
        {
            if (_validationInProgress)
            {
                return;
            }
            CheckExecuteStatus();

        }

        public override void Validate()
        {
            // Children may raise ExecuteFlagChanged while validating, and this flag makes
            // HandleExecuteFlagChanged ignore those events.
            _validationInProgress = true;
            foreach (var condition in _currentConditions)
            {
                if (condition.Value != null)
                {
                    condition.Value.Validate();
                }

            }
            base.Validate();
            _validationInProgress = false;
        }

        protected override void CheckExecuteStatus()
        {
            // With an empty list the loop does nothing and the result stays true.
            bool result = true;
            int i = 0;
            for (; i < _currentConditions.Count; i++)
            { 
                var condition = _currentConditions[i];
                if (condition != null && !condition.CanExecute)
                {
                    result = false;
                    break;
                }
                if (condition == null)
                {
                    _conditions[i].StartListen();
                    _conditions[i].ExecuteFlagChanged += HandleExecuteFlagChanged;
                    _currentConditions[i] = _conditions[i];  
                    if (!_conditions[i].CanExecute)
                    {
                        result = false;
                        break;
                    }
                }
            }
            // After the loop, i is the index of the failing condition, or Count when all passed;
            // skipping one index keeps the failing condition listened to. Example: with three
            // conditions and the second failing, i becomes 2 and only the third is stopped and
            // nulled; when all pass, i is Count + 1 and nothing is stopped.
            i++;
            for (; i < _currentConditions.Count; i++)
            {
                if (_currentConditions[i] != null)
                {
                    _currentConditions[i].ExecuteFlagChanged -= HandleExecuteFlagChanged;
                    _currentConditions[i].StopListen();
                    _currentConditions[i] = null;
                }
            }
            CanExecute = result;
        }
    }
}
