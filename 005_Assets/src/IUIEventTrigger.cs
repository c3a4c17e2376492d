/*
 * A contract that raises separate events when a pointer is pressed down and when it is released.
 */
using System;
using UnityEngine;

public interface IUIEventTrigger
{
    event EventHandler PointerUp;
	event EventHandler PointerDown;
}
