using System;
using Common;
using UnityEngine;

namespace Match3Museum
{
    /// <summary>
    /// Raises the game's ticks from the engine's frame calls. Stop pauses the fixed, normal and late
    /// ticks; the state-independent tick goes on.
    /// </summary>
    public class GameLoop : MonoBehaviour, IGameLoop
    {
        /// <summary>
        /// Starts out running, so the stoppable ticks fire before any Run call.
        /// </summary>
        private bool _isRunning = true;

        public event EventHandler<EventArgs> TickFixed;
        public event EventHandler<EventArgs> Tick;
        public event EventHandler<EventArgs> TickStateIndependent;
        public event EventHandler<EventArgs> LateTick;

        public void Run()
        {
            _isRunning = true;
        }

        public void Stop()
        {
            _isRunning = false;
        }

        private void FixedUpdate()
        {
            if (_isRunning)
            {
                Raise(TickFixed);
            }
        }

        private void Update()
        {
            if (_isRunning)
            {
                Raise(Tick);
            }
            // Raised on every frame, even while stopped. When running, it comes after Tick.
            Raise(TickStateIndependent);
        }

        private void LateUpdate()
        {
            if (_isRunning)
            {
                Raise(LateTick);
            }
        }

        private void Raise(EventHandler<EventArgs> handler)
        {
            // An event with no subscribers is null, so raising it is skipped.
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
