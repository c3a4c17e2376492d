/*
 * Turns mouse button 0 into click, double click and swipe events, driven by the game loop's Tick
 * that the constructor subscribes to. Each tick recentres the pointer position. A button-down
 * records the press, and a later button-up classifies the gesture by distance and timing.
 * LockInput and UnLockInput gate the events, and CanUnlock can hold input locked.
 */
using System;
using Common;
using UnityEngine;

namespace Match3
{
    /// <summary>
    /// Reads the pointer each tick; positions are taken from the screen's centre. A release far
    /// enough from its press is a swipe, any other a click; a click soon after another is a double
    /// click.
    /// </summary>
    public class InputManager : IInputManager
    {
        /// <summary>
        /// In pixels, a release closer than this to its press is a click, and one at this distance
        /// or more is a swipe.
        /// </summary>
        private const float SwypeDistance = 20f;
        /// <summary>
        /// In seconds, a click this soon after the previous click counts as a double click.
        /// </summary>
        private const float DoubleClickTime = 0.3f;

        private bool _locked;
        private bool _pressed;
        private Vector3 _pressPosition;
        /// <summary>
        /// With float.MinValue, Time.time minus it is enormous, so the first click can never be a
        /// double click.
        /// </summary>
        private float _lastClickTime = float.MinValue;

        public event EventHandler<EventArgsGeneric<Vector3, Vector3>> Swype;
        public event EventHandler<EventArgsGeneric<Vector3>> Drag;
        public event EventHandler<EventArgsGeneric<Vector3>> Click;
        public event EventHandler<EventArgsGeneric<Vector3>> DoubleClick;
        public event EventHandler<EventArgsGeneric<Vector3, bool>> Press;

        public InputManager(IGameLoop gameLoop)
        {
            gameLoop.Tick += HandleTick;
        }

        /// <summary>
        /// While this is false, UnLockInput leaves input locked.
        /// </summary>
        public bool CanUnlock { get; set; } = true;

        public void UnLockInput()
        {
            if (CanUnlock)
            {
                _locked = false;
            }
        }

        public void LockInput()
        {
            _locked = true;
        }

        private void HandleTick(object sender, EventArgs e)
        {
            var position = Input.mousePosition - new Vector3(Screen.width, Screen.height, 0f) / 2f;
            if (Input.GetMouseButtonDown(0))
            {
                _pressed = true;
                _pressPosition = position;
            }
            else if (_pressed && Input.GetMouseButtonUp(0))
            {
                _pressed = false;
                // A locked release still clears the press, so that gesture is dropped, not
                // replayed after unlocking.
                if (_locked)
                {
                    return;
                }
                // For example, a release 5 px from its press, 0.2 s after the last click, gives a
                // double click.
                if (Vector3.Distance(position, _pressPosition) < SwypeDistance && Time.time - _lastClickTime < DoubleClickTime)
                {
                    // Resetting the time means a third quick click is a single click, not a second
                    // double click.
                    _lastClickTime = float.MinValue;
                    DoubleClick?.Invoke(this, new EventArgsGeneric<Vector3>(position));
                }
                else if (Vector3.Distance(position, _pressPosition) < SwypeDistance)
                {
                    _lastClickTime = Time.time;
                    Click?.Invoke(this, new EventArgsGeneric<Vector3>(position));
                }
                else
                {
                    // The swipe carries both the press and the release positions, each measured
                    // from the screen centre.
                    Swype?.Invoke(this, new EventArgsGeneric<Vector3, Vector3>(_pressPosition, position));
                }
            }
        }
    }
}
