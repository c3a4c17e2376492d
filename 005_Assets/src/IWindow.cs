using System;
using Common;
using Match3Museum.Popup;
using UnityEngine;

/// <summary>
/// An open window as the UI manager and the other services see it.
/// </summary>
public interface IWindow
{
    event EventHandler<EventArgsGeneric<IWindow, LogicAtomWindowResult>> CloseWindow;

    event EventHandler<EventArgsGeneric<IWindow, LogicAtomWindowResult>> AfterCloseWindow;

    LogicAtomWindow TypeWindow { get; }

    bool IsModal { get; }

    bool IsPossibleToShowErrorAsOverlay { get; }

    bool BlockEscape { get; set; }

    void Close(LogicAtomWindowResult result = LogicAtomWindowResult.Undefined);

    bool EscapeClick();

    void RegisterManagedUIElement(EventSources source, Transform element, int id = 0);
}
