using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace Common
{
    /// <summary>
    /// Routes the events of a window's bound elements to the actions its controller bound for the
    /// same source and id, with a hook before and after each action.
    /// </summary>
    public class UIBinder<T> : IUIBinder<T> where T : struct
    {
        private readonly Dictionary<ComplexKey<T>, Action> _actions = new Dictionary<ComplexKey<T>, Action>();
        private readonly Dictionary<ComplexKey<T>, KeyValuePair<IEventSource, UnityAction>> _sources = new Dictionary<ComplexKey<T>, KeyValuePair<IEventSource, UnityAction>>();
        private readonly Action<T, int> _preEvent;
        private readonly Action<T, int> _event;

        public UIBinder(Action<T, int> preEvent, Action<T, int> @event)
        {
            _preEvent = preEvent;
            _event = @event;
        }

        public Dictionary<ComplexKey<T>, Action> Bindings { get { return _actions; } }

        public void BindSource(T source, IEventSource eventSource, int id = 0)
        {
            Release(source, id);
            UnityAction handler = () => Raise(source, id);
            _sources[new ComplexKey<T>(source, id)] = new KeyValuePair<IEventSource, UnityAction>(eventSource, handler);
            eventSource.AddListener(handler);
        }

        public void Release(T source, int id = 0)
        {
            var key = new ComplexKey<T>(source, id);
            KeyValuePair<IEventSource, UnityAction> bound;
            if (_sources.TryGetValue(key, out bound))
            {
                bound.Key.RemoveListener(bound.Value);
                _sources.Remove(key);
            }
        }

        /// <summary>
        /// The action gets the id when its source raises and the predicate allows it; the bindings
        /// are this binder's own unless another window's are given.
        /// </summary>
        [OverloadResolutionPriority(1)]
        public void BindAction(T source, Func<T, int, bool> predicate, Action<int> action, int id = 0, Dictionary<ComplexKey<T>, Action> bindings = null)
        {
            (bindings ?? _actions)[new ComplexKey<T>(source, id)] = () =>
            {
                if (predicate(source, id))
                {
                    action(id);
                }
            };
        }

        /// <summary>
        /// The check gets the source's and the id's names (the tutorials' blocked-buttons check);
        /// the source and its id are kept in the given bound sources.
        /// </summary>
        public void BindAction(T source, Func<string, string, bool> predicate, Action<int> action, int id, Dictionary<T, int> boundSources)
        {
            if (boundSources != null)
            {
                boundSources[source] = id;
            }
            BindAction(source, (s, i) => predicate(s.ToString(), i.ToString()), action, id);
        }

        public void BindAction<TParam>(T source, Func<T, TParam, bool> predicate, Action<TParam> action, int id = 0, Dictionary<ComplexKey<T>, Action> bindings = null)
        {
            var param = (TParam)(object)id;
            BindAction(source, (s, i) => predicate(s, param), i => action(param), id, bindings);
        }

        private void Raise(T source, int id)
        {
            _preEvent(source, id);
            Action action;
            if (_actions.TryGetValue(new ComplexKey<T>(source, id), out action))
            {
                action();
            }
            _event(source, id);
        }
    }
}
