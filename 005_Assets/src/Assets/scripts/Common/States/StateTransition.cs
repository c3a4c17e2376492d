/*
 * Wraps a scenario condition as a transition between two states. While listening, it relays the
 * condition's ExecuteFlagChanged as StateChanged. State reads the condition's CanExecute directly.
 */
using System;
using Assets.scripts.Common.Scenarios.Global.Conditions;
using Common;
using UnityEngine;

namespace Assets.scripts.Common.States
{
    public class StateTransition<T> : IStateTransition<T>
    {
        private IScenarioCondition _condition;
        /// <summary>
        /// Guards StartListen and StopListen, so repeated calls neither subscribe twice nor detach
        /// a handler that was never added.
        /// </summary>
        private bool _isListeningInProgress;

        public StateTransition(IScenarioCondition condition, T stateFrom, T stateTo)
        {
            _condition = condition;
            StateFrom = stateFrom;
            StateTo = stateTo;
        }

        #region IStateTransition implementation

        public event EventHandler<EventArgsGeneric<bool>> StateChanged;

        public T StateFrom { get; private set; }

        public T StateTo { get; private set; }

        public void StartListen()
        {
            if (_isListeningInProgress)
            {
                return;
            }

            _isListeningInProgress = true;
            // Subscribing before Validate and StartListen lets a flag change raised by either call
            // reach StateChanged.
            _condition.ExecuteFlagChanged += HandleExecuteFlagChanged;
            _condition.Validate();
            _condition.StartListen();
        }

        private void HandleExecuteFlagChanged(object sender, EventArgsGeneric<bool> e)
        {
            OnStateChanged(new EventArgsGeneric<bool>(e.SomeObject));
        }

        public void StopListen()
        {
            if (!_isListeningInProgress)
            {
                return;
            }

            _isListeningInProgress = false;
            // The reverse of StartListen: the condition stops first, then the handler is detached.
            _condition.StopListen();
            _condition.ExecuteFlagChanged -= HandleExecuteFlagChanged;
        }

        public bool State
        {
            // Not tied to listening; it returns the condition's current value even after
            // StopListen.
            get { return _condition.CanExecute; }
        }

        #endregion

        protected virtual void OnStateChanged(EventArgsGeneric<bool> e)
        {
            var handler = StateChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
