/*
 * Window manager contract: windows are keyed by LogicAtomWindow plus an int id, lifecycle and
 * top-of-stack changes are published as events, and element clicks arrive as EventSources,
 * optionally with an int parameter.
 */
using System;
using System.Collections.Generic;
using Common;
using UnityEngine;

namespace Match3Museum
{
    /// <summary>
    /// Opens and closes the windows by their logic atom, keeps their stack and routes the events
    /// of their elements.
    /// </summary>
    public interface IUIManager
    {
        event EventHandler Initialized;
        event EventHandler<EventArgsGeneric<IWindow>> OpenWindowEvent;
        event EventHandler<EventArgsGeneric<IWindow>> BeforeCloseWindow;
        event EventHandler<EventArgsGeneric<IWindow, LogicAtomWindowResult>> CloseWindowEvent;
        event EventHandler<EventArgsGeneric<IWindow>> TopWindowChanged;
        event EventHandler<EventArgsGeneric<IWindow>> AfterTopWindowChanged;
        event EventHandler<EventArgsGeneric<EventSources>> EventFromEventSource;
        event EventHandler<EventArgsGeneric<EventSources, int>> EventFromEventSourceWithParam;
        event EventHandler<EventArgsGeneric<EventSources, int>> PreEventFromEventSourceWithParam;

        bool IsInitialized { get; }

        void Initialize();

        /// <summary>
        /// Only type is required; args default to null, id to 0 and isModal to false.
        /// </summary>
        IWindow CreateWindow(LogicAtomWindow type, Dictionary<TypeOfParam, object> args = null, int id = 0, bool isModal = false);

        void CloseWindow(LogicAtomWindow type);

        void ShowWindow(LogicAtomWindow type, int id = 0);

        void HideWindow(LogicAtomWindow type, int id = 0);

        IWindow GetWindow(LogicAtomWindow type);

        IWindow GetActiveWindow(LogicAtomWindow type);

        IWindow GetTopWindow();

        /// <summary>
        /// Position of one element as a Vector3, looked up by window type, event source and id.
        /// </summary>
        Vector3 GetPointElement(LogicAtomWindow type, EventSources source, int id);

        /// <summary>
        /// Maps each ComplexKey of an event source to its bound Action for that window type.
        /// </summary>
        Dictionary<ComplexKey<EventSources>, Action> GetDictionaryWithBindingsForWindowType(LogicAtomWindow type);
    }
}
