/*
 * Tracks which state transitions are listening and forwards their activation as one StateActivated
 * event. StartListen(state) subscribes to and starts every transition whose StateFrom equals that
 * state, and records each one in _activeTransitions. StopListen(state) undoes this for the same
 * set. When a started transition reports a true StateChanged, HandleStateChanged raises
 * StateActivated again with that transition as the payload.
 */
using Common;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.scripts.Common.States
{
    public class TransitionsManager<T> : ITransitionsManager<T> where T : IComparable, IConvertible, IFormattable
    {
        /// <summary>
        /// The caller's list is held by reference, so later changes the caller makes to it alter
        /// which transitions StartListen and StopListen can find.
        /// </summary>
        private List<IStateTransition<T>> _transitions;
        /// <summary>
        /// Holds the transitions that are currently subscribed, so a repeated StartListen for the
        /// same state adds no second handler.
        /// </summary>
        private List<IStateTransition<T>> _activeTransitions = new List<IStateTransition<T>>();

        public TransitionsManager(List<IStateTransition<T>> transitions)
        {
            _transitions = transitions;
        }

        public event EventHandler<EventArgsGeneric<IStateTransition<T>>> StateActivated;

        private void HandleStateChanged(object sender, EventArgsGeneric<bool> e)
        {
            // The sender is cast back to a transition, so only transitions subscribed through
            // StartListen should raise this. A false value is ignored.
            var transition = (IStateTransition<T>)sender;
            if (e.SomeObject)
            {
                OnStateActivated(new EventArgsGeneric<IStateTransition<T>>(transition));
            }
        }

        public IEnumerable<IStateTransition<T>> ActiveTransitions
        {
            get { return _activeTransitions; }
        }

        public void StartListen(T stateFrom)
        {
            foreach (var transition in _transitions)
            {
                if(transition.StateFrom.Equals(stateFrom))
                {
                    if (!_activeTransitions.Contains(transition))
                    {
                        // Subscribing before starting means a change the transition raises from
                        // inside StartListen still reaches HandleStateChanged.
                        transition.StateChanged += HandleStateChanged;
                        transition.StartListen();
                        _activeTransitions.Add(transition);
                    }
                }
            }
        }

        public void StopListen(T stateFrom)
        {
            foreach (var transition in _transitions)
            {
                if (transition.StateFrom.Equals(stateFrom))
                {
                    if (_activeTransitions.Contains(transition))
                    {
                        // The transition is stopped before it is unsubscribed, so a change it
                        // raises while stopping is still handled.
                        transition.StopListen();
                        transition.StateChanged -= HandleStateChanged;
                        _activeTransitions.Remove(transition);
                    }
                }
            }
        }

        public void Debug()
        {
            EventHandler<EventArgsGeneric<IStateTransition<T>>> stateActivated = StateActivated;
            if (stateActivated != null)
            {
                UnityEngine.Debug.Log("invocation list size: " + stateActivated.GetInvocationList().Length);
            }
        }

        protected virtual void OnStateActivated(EventArgsGeneric<IStateTransition<T>> e)
        {
            // Logs the current handler count each time a transition activates.
            Debug();

            EventHandler<EventArgsGeneric<IStateTransition<T>>> handler = StateActivated;
            if (handler != null) handler(this, e);
        }
    }
}
