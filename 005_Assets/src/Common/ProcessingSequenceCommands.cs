/*
 * Commands wait in a list and are taken from its front. _current marks the running command and is
 * the one that holds the Done subscription, so only its completion moves the queue on.
 */
using System;
using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// Runs the added commands one after another, each when the one before raised Done.
    /// </summary>
    public class ProcessingSequenceCommands
    {
        private readonly List<ICommand> _commands = new List<ICommand>();
        private ICommand _current;

        public event EventHandler AllCommandsDone;

        public void AddCommand(ICommand command)
        {
            _commands.Add(command);
        }

        public void StartExecute()
        {
            // Starting while a command runs does nothing, so the queue is never run twice at once.
            if (_current == null)
            {
                ExecuteNext();
            }
        }

        public void Clear()
        {
            // The running command is unhooked, so its later Done is not heard and AllCommandsDone
            // is not raised.
            if (_current != null)
            {
                _current.Done -= HandleCommandDone;
                _current = null;
            }
            _commands.Clear();
        }

        private void ExecuteNext()
        {
            // An empty queue raises AllCommandsDone at once, also when the sequence is started
            // with no commands.
            if (_commands.Count == 0)
            {
                var handler = AllCommandsDone;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
                return;
            }

            _current = _commands[0];
            _commands.RemoveAt(0);
            // The handler is attached before Do, so a command that finishes inside Do still
            // advances the queue.
            _current.Done += HandleCommandDone;
            _current.Do();
        }

        private void HandleCommandDone(object sender, EventArgs e)
        {
            ((ICommand) sender).Done -= HandleCommandDone;
            // A Done from any command other than the running one only unsubscribes it.
            if (sender != _current)
            {
                return;
            }
            _current = null;
            ExecuteNext();
        }
    }
}
