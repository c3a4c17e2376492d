/*
 * Generic state machine keyed by an enum type T. It builds one state object per enum value for
 * which the factory returns non-null, and it hands transition watching to a TransitionsManager
 * created from the provider's transitions. SetState raises BeforeStateChanged, detaches from the
 * manager, exits the old state (or calls OnFirstEnter on the first switch), enters the new one,
 * starts listening for its transitions and raises StateChanged. A transition that is already true
 * is then followed at once by recursion. Otherwise the manager's StateActivated event is
 * re-subscribed, and its handler calls SetState with the transition's target.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;

namespace Assets.scripts.Common.States
{
	public class StatesManager<T> : IStatesManager<T> where T : IComparable, IConvertible, IFormattable
	{
	    protected readonly List<IState<T>> _availableStates = new List<IState<T>>();
        private IState<T> _currentState;
        private T _currentStateType;
        private readonly ITransitionsManager<T> _transitionsManager;

        public StatesManager(IStatesFactory<T> statesFactory, IContext context, ITransitionsProvider<T> transitionsProvider)
        {
            Context = context;

            // Enum.GetValues throws at runtime if T is not an enum, which the generic constraints
            // do not rule out. Values the factory maps to null get no state object.
            foreach (T statesType in (Enum.GetValues(typeof(T))))
            {
                IState<T> state = statesFactory.BuildState(statesType, Context);
                if (state != null)
                {
                    _availableStates.Add(state);
                }
            }

            _transitionsManager = new TransitionsManager<T>(transitionsProvider.CreateTransitions());
        }

        public IContext Context { get; private set;}

	    public event EventHandler<EventArgsGeneric<T>> BeforeStateChanged;
	    public event EventHandler<EventArgsGeneric<T>> StateChanged;

        private void HandleStateActivated(object sender, EventArgsGeneric<IStateTransition<T>> e)
        {
            SetState(e.SomeObject.StateTo);
        }

		public void SetState(T type)
		{
		    OnBeforeStateChanged(new EventArgsGeneric<T>(type));

            // Detaching first stops StateActivated from re-entering SetState mid-switch. On the
            // first call _currentStateType is default(T).
            _transitionsManager.StateActivated -= HandleStateActivated;
		    _transitionsManager.StopListen(_currentStateType);

            if (_currentState != null)
		    {
		        _currentState.Exit();
		    }
		    else
		    {
		        OnFirstEnter(type);
		    }
            
			_currentStateType = type;
			// If no state object matches, _currentState becomes null and no Enter runs.
			// Transitions for that type are still listened to.
			_currentState = _availableStates.FirstOrDefault(s => s.Type.Equals(type));

			UnityEngine.Debug.Log("switch to new state " + _currentStateType + " - " + _currentState);

			if (_currentState != null)
			{
				_currentState.Enter();
			}

            _transitionsManager.StartListen(_currentStateType);

            OnStateChanged(new EventArgsGeneric<T>(type));

		    // A transition already satisfied on entry is taken immediately. The return skips this
		    // call's re-subscription, because the recursive call ends by subscribing itself, so
		    // the handler is attached only once.
		    foreach (IStateTransition<T> transition in _transitionsManager.ActiveTransitions)
		    {
		        if (transition.State)
		        {
		            SetState(transition.StateTo);
		            return;
		        }
		    }
            _transitionsManager.StateActivated += HandleStateActivated;
            _transitionsManager.Debug();
		}

        protected virtual void OnFirstEnter(T type)
        {
            
        }

		public T CurrentState
		{
			// Returns default(T) before the first SetState, or when the current type has no state
			// object.
			get { return Equals(_currentState, null) ? default(T) : _currentState.Type; }
		}

        protected virtual void OnStateChanged(EventArgsGeneric<T> e)
        {
            EventHandler<EventArgsGeneric<T>> handler = StateChanged;
            if (handler != null) handler(this, e);
        }

        protected virtual void OnBeforeStateChanged(EventArgsGeneric<T> e)
        {
            EventHandler<EventArgsGeneric<T>> handler = BeforeStateChanged;
            if (handler != null) handler(this, e);
        }
    }
}
