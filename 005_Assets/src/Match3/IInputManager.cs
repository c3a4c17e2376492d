/*
 * Publishes swype, drag, click, double-click and press input as events carrying Vector3 positions,
 * and lets input be locked and unlocked.
 */
using Common;
using System;
using UnityEngine;

namespace Match3
{
    public interface IInputManager
    {

        /// <summary>
        /// Swype passes two positions, while Press passes a position and a bool.
        /// </summary>
        event EventHandler<EventArgsGeneric<Vector3, Vector3>> Swype;

        event EventHandler<EventArgsGeneric<Vector3>> Drag;

        event EventHandler<EventArgsGeneric<Vector3>> Click;

        event EventHandler<EventArgsGeneric<Vector3>> DoubleClick;

        event EventHandler<EventArgsGeneric<Vector3, bool>> Press;

        bool CanUnlock { get; set; }

        void UnLockInput();

        void LockInput();
    }
}
