using System;
using Common;
using UnityEngine;

namespace Match3Museum
{
    /// <summary>
    /// The pointer's touches and drags in screen positions, for the scrolls of the gallery.
    /// </summary>
    public interface ITouchInputController
    {
        event EventHandler<EventArgsGeneric<Vector3>> FingerDownEvent;
        event EventHandler FingerUpEvent;
        /// <summary>
        /// The position where the drag starts, and whether the pointer is pressed.
        /// </summary>
        event EventHandler<EventArgsGeneric<Vector3, bool>> DragStartEvent;
        /// <summary>
        /// The drag's start, its current position and the move since the last update.
        /// </summary>
        event EventHandler<EventArgsGeneric<Vector3, Vector3, Vector3>> DragUpdateEvent;
        /// <summary>
        /// The drag's start and end.
        /// </summary>
        event EventHandler<EventArgsGeneric<Vector3, Vector3>> DragStopEvent;

        void LockInput();
        void UnLockInput();
    }
}
