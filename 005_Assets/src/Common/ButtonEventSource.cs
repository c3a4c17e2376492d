/*
 * Wraps one Unity UI Button as an event source. Listeners are added to and removed from its
 * onClick, Invoke fires onClick as a click would, and the raycast state goes to its target
 * graphic.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Common
{
    /// <summary>
    /// Adapts a Unity UI Button to IEventSource: listeners go to its click; pointer calls are
    /// ignored.
    /// </summary>
    public class ButtonEventSource : IEventSource
    {
        private readonly Button _button;

        public ButtonEventSource(Button button)
        {
            // A null button fails here rather than at first use.
            if (button == null)
                throw new UnityException("ButtonEventSource button == null");

            _button = button;
        }

        public void AddListener(UnityAction action)
        {
            _button.onClick.AddListener(action);
        }

        /// <summary>
        /// Pointer down and up are not passed on; actions given here are dropped.
        /// </summary>
        public void AddPointerDown(UnityAction action) { }
        public void AddPointerUp(UnityAction action) { }

        public void RemoveListener(UnityAction action)
        {
            _button.onClick.RemoveListener(action);
        }

        public string GetName()
        {
            return _button.gameObject.name;
        }

        public void Invoke()
        {
            _button.onClick.Invoke();
        }

        public void SetRaycastTargetState(bool state)
        {
            // A button without a target graphic keeps its raycast state.
            if (_button.targetGraphic != null)
            {
                _button.targetGraphic.raycastTarget = state;
            }
        }
    }
}
