/*
 * Passes listener management, name lookup and invocation to a wrapped event source, while
 * pointer-down, pointer-up and raycast-target calls are accepted and do nothing. The constructor
 * rejects a null source with a UnityException, so the wrapped field is never null afterwards.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Common
{
    public class EventEventSource : IEventSource
    {
        private readonly IEventSource _eventSurce;

        public EventEventSource(IEventSource eventSurce)
        {
            if(eventSurce != null)
                _eventSurce = eventSurce;
            else
                throw new UnityException("EventEventSource _eventSurce == null");
        }

        public void AddListener(UnityAction action)
        {
            _eventSurce.AddListener(action);
        }

        public void AddPointerDown(UnityAction action) { }
        public void AddPointerUp(UnityAction action) { }
        public string GetName()
        {
            return _eventSurce.GetName();
        }
        
        public void Invoke()
        {
            _eventSurce.Invoke();
        }

        public void SetRaycastTargetState(bool state) { }

        public void RemoveListener(UnityAction action)
        {
            _eventSurce.RemoveListener(action);
        }
        
    }
}
