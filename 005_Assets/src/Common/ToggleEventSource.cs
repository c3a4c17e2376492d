/*
 * Wraps a Unity Toggle as a bindable event source. A value change of the toggle calls the single
 * main action. Pointer down and up come from a UIEventTrigger on the toggle's object, which is
 * found or added on first use. The click callback also fires on value change. The callbacks are
 * read when events fire, so AddPointerDown/Up/Click may be called before or after AddListener.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Common
{
	public class ToggleEventSource : IEventSource
	{
		private readonly Toggle _toggle;

		private UnityAction _action;

		/// <summary>
		/// Set once, so the trigger subscriptions and the click lambda are attached only on the
		/// first AddListener call.
		/// </summary>
		private bool _uiEventsAdded;
		private IUIEventTrigger _uiEvent;
		private UnityAction _actionPointerDown;
		private UnityAction _actionPointerUp;
		private UnityAction _actionPointerClick;

		public ToggleEventSource(Toggle toggle)
		{
			_toggle = toggle;
		}

		public void AddListener(UnityAction action)
		{
			if (action == null)
				throw new UnityEngine.UnityException("ToggleEventSource  action == null");

			// Only one main action is kept, and each call replaces the previous one.
			_action = action;

			if (_toggle != null)
			{
				_toggle.onValueChanged.AddListener(OnValueChanged);

				if (!_uiEventsAdded)
				{
					_uiEventsAdded = true;
					
					_uiEvent = _toggle.GetComponent<UIEventTrigger>();

					if (_uiEvent == null)
						_uiEvent = _toggle.gameObject.AddComponent<UIEventTrigger>();
					
					if (_uiEvent != null)
					{
						_uiEvent.PointerDown += OnPointerDown;
						_uiEvent.PointerUp += OnPointerUp;
					}
					
					// The click callback runs on every value change, whether the toggle turned on
					// or off, and not on a raw pointer click.
					_toggle.onValueChanged.AddListener((b) =>
					{
						if (_actionPointerClick != null)
							_actionPointerClick();
					});
				}
			}
			else throw new UnityEngine.UnityException("ToggleEventSource button == null");
		}
		
		public void AddPointerDown(UnityAction action)
		{
			_actionPointerDown = action;
		} 
		
		public void AddPointerUp(UnityAction action)
		{
			_actionPointerUp = action;
		} 
		
		public void AddPointerClick(UnityAction action)
		{
			_actionPointerClick = action;
		} 
		
		private void OnPointerDown(object sender, EventArgs e)
		{
			if (_actionPointerDown != null)
				_actionPointerDown();
		}
		
		private void OnPointerUp(object sender, EventArgs e)
		{
			if (_actionPointerUp != null)
				_actionPointerUp();
		}

		public void RemoveListener(UnityAction action)
		{
			// Detaches only the value-change handler. The pointer handlers and the click lambda
			// stay attached.
			_toggle.onValueChanged.RemoveListener(OnValueChanged);
		}

		private void OnValueChanged(bool isOn)
		{
			_action.Invoke();
		}

		public string GetName()
		{
			return _toggle.gameObject.name;
		}

		public void Invoke()
		{
			// Throws if Invoke is called before any AddListener.
			if (_action == null)
				throw new UnityEngine.UnityException("ToggleEventSource  action == null");

			_action.Invoke();
		}
		
		public virtual void SetRaycastTargetState(bool state)
		{
			// Disabling the raycast target stops the toggle graphic from receiving pointer input.
			// Nothing happens if the toggle has no target graphic.
			if (_toggle.targetGraphic != null)
			{
				_toggle.targetGraphic.raycastTarget = state;
			}
		}
	}
}
