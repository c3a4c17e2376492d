/*
 * A window contract that raises open and close events and exposes a Transform to serve as the
 * parent for objectives.
 */
using System;
using UnityEngine;

public interface IMatch3StartWindow
{
	event EventHandler Open;
	event EventHandler Close;

	Transform ParentForObjectives { get; }
}
