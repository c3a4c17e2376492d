using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Raises the pointer press and release it receives on its object.
/// </summary>
public class UIEventTrigger : MonoBehaviour, IUIEventTrigger, IPointerDownHandler, IPointerUpHandler
{
    public event EventHandler PointerUp;
    public event EventHandler PointerDown;

    public void OnPointerDown(PointerEventData eventData)
    {
        PointerDown?.Invoke(this, EventArgs.Empty);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        PointerUp?.Invoke(this, EventArgs.Empty);
    }
}
