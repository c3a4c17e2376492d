/*
 * Turns the mouse position and primary button into finger and drag events on each game loop tick.
 * A press while unlocked records the start and last positions and raises FingerDown, then
 * DragStart. Each later tick where the position moved raises DragUpdate with the start, the
 * current position and the step since the previous update. The release raises DragStop with the
 * start and end positions, followed by FingerUp. Locking only blocks a new press; a drag already
 * under way still updates and stops.
 */
using System;
using Common;
using UnityEngine;

namespace Match3Museum
{
    /// <summary>
    /// Reads the pointer each tick: a press starts a drag, each move while pressed updates it and
    /// the release stops it. Nothing is raised while the input is locked.
    /// </summary>
    public class TouchInputController : ITouchInputController
    {
        private bool _locked;
        private bool _pressed;
        private Vector3 _startPosition;
        private Vector3 _lastPosition;

        public TouchInputController(IGameLoop gameLoop)
        {
            gameLoop.Tick += HandleTick;
        }

        public event EventHandler<EventArgsGeneric<Vector3>> FingerDownEvent;
        public event EventHandler FingerUpEvent;
        public event EventHandler<EventArgsGeneric<Vector3, bool>> DragStartEvent;
        public event EventHandler<EventArgsGeneric<Vector3, Vector3, Vector3>> DragUpdateEvent;
        public event EventHandler<EventArgsGeneric<Vector3, Vector3>> DragStopEvent;

        public void LockInput()
        {
            _locked = true;
        }

        public void UnLockInput()
        {
            _locked = false;
        }

        private void HandleTick(object sender, EventArgs e)
        {
            var position = Input.mousePosition;
            // Only one branch runs per tick, and a press comes first.
            if (Input.GetMouseButtonDown(0) && !_locked)
            {
                _pressed = true;
                _startPosition = position;
                _lastPosition = position;
                FingerDownEvent?.Invoke(this, new EventArgsGeneric<Vector3>(position));
                DragStartEvent?.Invoke(this, new EventArgsGeneric<Vector3, bool>(position, true));
            }
            else if (_pressed && Input.GetMouseButtonUp(0))
            {
                _pressed = false;
                DragStopEvent?.Invoke(this, new EventArgsGeneric<Vector3, Vector3>(_startPosition, position));
                FingerUpEvent?.Invoke(this, EventArgs.Empty);
            }
            else if (_pressed && position != _lastPosition)
            {
                // Example: start (100,100), last (110,100), now (125,105) gives a step of (15,5).
                DragUpdateEvent?.Invoke(this, new EventArgsGeneric<Vector3, Vector3, Vector3>(_startPosition, position, position - _lastPosition));
                // Updated after raising, so each step is measured from the previous update.
                _lastPosition = position;
            }
        }
    }
}
