/*
 * Runs queued tutorials one at a time. AddCommand enqueues a tutorial and tries to start the next
 * one. A running tutorial's Done event clears _current and tries again, so CommandsDone fires once
 * the queue has run empty.
 */
using System;
using System.Collections.Generic;

namespace Match3Museum
{
    /// <summary>
    /// Queues the tutorial steps and runs them one after another; CommandsDone is raised when the
    /// last one is done.
    /// </summary>
    public class TutorialManager : ITutorialManager
    {
        private readonly Queue<ITutorial> _commands = new Queue<ITutorial>();
        private ITutorial _current;

        public event EventHandler CommandAdded;
        public event EventHandler CommandsDone;

        public bool AnyCommandsActive => _current != null || _commands.Count > 0;

        public void AddCommand(ITutorial tutorial)
        {
            _commands.Enqueue(tutorial);
            CommandAdded?.Invoke(this, EventArgs.Empty);
            TryToRunNext();
        }

        private void TryToRunNext()
        {
            // A running step blocks the queue until its Done arrives.
            if (_current != null)
            {
                return;
            }
            if (_commands.Count == 0)
            {
                CommandsDone?.Invoke(this, EventArgs.Empty);
                return;
            }
            _current = _commands.Dequeue();
            // Subscribed before Do, so a step that finishes inside Do is still caught and the next
            // one starts.
            _current.Done += HandleDone;
            _current.Do();
        }

        private void HandleDone(object sender, EventArgs e)
        {
            ((ITutorial)sender).Done -= HandleDone;
            _current = null;
            TryToRunNext();
        }
    }
}
