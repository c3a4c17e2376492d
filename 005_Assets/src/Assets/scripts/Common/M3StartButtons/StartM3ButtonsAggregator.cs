/*
 * Keeps a keyed registry of match-3 start button controllers, each stored with an integer
 * priority, and reports which one is current. Adding or removing by key updates the dictionary
 * first and then raises ControllerAdded or ControllerRemoved with the affected controller, so
 * listeners that query GetCurrentController see the new state. The current controller is worked
 * out again from the stored priorities on each call and is not cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using Match3Museum;

namespace Assets.scripts.Common.M3StartButtons
{
    public class StartM3ButtonsAggregator : IStartM3ButtonsAggregator
    {
        private class PrioritizedM3Controller
        {
            public PrioritizedM3Controller(IM3StartButtonController controller, int priority)
            {
                Controller = controller;
                Priority = priority;
            }

            public IM3StartButtonController Controller { get; private set; }
            public int Priority { get; private set; }
        }

        public event EventHandler<EventArgsGeneric<IM3StartButtonController>> ControllerAdded;
        public event EventHandler<EventArgsGeneric<IM3StartButtonController>> ControllerRemoved;

        /// <summary>
        /// Keyed by a caller-chosen string, so one key holds at most one controller, while the same
        /// controller may be stored under several keys.
        /// </summary>
        private readonly Dictionary<string, PrioritizedM3Controller> _m3StartButtonControllers = new Dictionary<string, PrioritizedM3Controller>();

        public void AddM3ButtonController(string key, IM3StartButtonController controller, int priority)
        {
            // A key already present is ignored: the entry is not replaced and no ControllerAdded
            // is raised, so the first registration under a key stands.
            if (_m3StartButtonControllers.ContainsKey(key))
                return;

            _m3StartButtonControllers.Add(key, new PrioritizedM3Controller(controller, priority));
            OnControllerAdded(new EventArgsGeneric<IM3StartButtonController>(controller));
        }

        public void RemoveM3ButtonController(string key)
        {
            if (!_m3StartButtonControllers.ContainsKey(key))
                return;

            // The controller is read before removal so the event can still carry it.
            IM3StartButtonController controller = _m3StartButtonControllers[key].Controller;
            _m3StartButtonControllers.Remove(key);

            OnControllerRemoved(new EventArgsGeneric<IM3StartButtonController>(controller));
        }

        public IM3StartButtonController GetCurrentController()
        {
            if (_m3StartButtonControllers.Count == 0)
                return null;

            // Highest priority wins, and ties go to the first match in the dictionary's
            // enumeration order, e.g. priorities 1, 5 and 5 return one of the two 5 entries.
            int maxPriority = _m3StartButtonControllers.Values.Max(c => c.Priority);
            return _m3StartButtonControllers.First(c => c.Value.Priority == maxPriority).Value.Controller;
        }

        public string GetKeyForController(IM3StartButtonController controller)
        {
            // Matching is by reference; a controller stored under several keys yields the first
            // key found, and an unknown controller yields string.Empty.
            if (_m3StartButtonControllers.Any(p => p.Value.Controller == controller))
            {
                return _m3StartButtonControllers.FirstOrDefault(p => p.Value.Controller == controller).Key;
            }

            return string.Empty;
        }

        protected virtual void OnControllerAdded(EventArgsGeneric<IM3StartButtonController> e)
        {
            // The delegate is read once into a local, so the null check and the call use the same
            // subscriber list.
            EventHandler<EventArgsGeneric<IM3StartButtonController>> handler = ControllerAdded;
            handler?.Invoke(this, e);
        }

        protected virtual void OnControllerRemoved(EventArgsGeneric<IM3StartButtonController> e)
        {
            EventHandler<EventArgsGeneric<IM3StartButtonController>> handler = ControllerRemoved;
            handler?.Invoke(this, e);
        }
    }
}
