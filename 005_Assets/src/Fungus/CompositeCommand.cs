/*
 * Runs an ordered list of child commands in sequence as one command. OnEnter resets the index to
 * zero and calls ExecuteNextCommand. That method subscribes to the child's Finished event and
 * executes the child. The handler unsubscribes, advances the index and calls ExecuteNextCommand
 * again, until the list runs out and Continue hands control back to the block. OnExit detaches
 * from any child still running. Subclasses list the command types they accept through
 * AllowedCommands. The add, remove and move methods edit the list in place.
 */
using Common;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Fungus
{
    public abstract class CompositeCommand: Command
    {
        public abstract Type[] AllowedCommands  {  get; }

        [SerializeField]
        protected List<Command> _innerCommands = new List<Command>();
        public List<Command> InnerCommands { get { return _innerCommands; } }

        public void AddCommand(Command command)
        {
            _innerCommands.Add(command);
        }
        public void RemoveCommand(Command command)
        {
            _innerCommands.Remove(command);
        }
        /// <summary>
        /// Swaps the command with the entry before it. When the command is first in the list or
        /// absent (IndexOf gives -1), nothing changes.
        /// </summary>
        public void MoveUpCommand(Command command)
        {
            int index = _innerCommands.IndexOf(command);
            if(index>0)
            {
                Command lastC = _innerCommands[index - 1];
                _innerCommands[index - 1] = _innerCommands[index];
                _innerCommands[index] = lastC;
            }
        }
        /// <summary>
        /// Swaps the command with the entry after it. For example, in a three-item list index 2
        /// fails 2 &lt; 2, so the last item stays put.
        /// </summary>
        public void MoveDownCommand(Command command)
        {
            int index = _innerCommands.IndexOf(command);
            if (index < _innerCommands.Count-1)
            {
                Command lastC = _innerCommands[index + 1];
                _innerCommands[index + 1] = _innerCommands[index];
                _innerCommands[index] = lastC;
            }
        }
        /// <summary>
        /// Position of the child now running. It is reset to 0 on each entry and on an exit that
        /// interrupts a child.
        /// </summary>
        protected int _currentInnerIndex;
        public override void Initialize()
        {
        }

        public override void OnEnter()
        {
            // An empty composite finishes at once instead of waiting for a Finished event that
            // would never come.
            if (_innerCommands.Count == 0)
            {
                Continue();
                return;
            }
            _currentInnerIndex = 0;
            ExecuteNextCommand();
        }
        private Command _currentExecutingCommand;
        private void ExecuteNextCommand()
        {
            // Past the end of the list, the composite clears the running child and continues its
            // own block.
            if (_currentInnerIndex >= _innerCommands.Count)
            {
                _currentExecutingCommand = null;
                Continue();
                return;
            }
            var c = _innerCommands[_currentInnerIndex];
            c.IsExecuting = true;
            _currentExecutingCommand = c;
            // The handler is attached before Execute, so a child that finishes during its own
            // Execute call still moves the sequence forward.
            c.Finished += OnCommandExecutingFinished;
            c.Execute();
        }

        void OnCommandExecutingFinished(object sender, EventArgsGeneric<Command> e)
        {
            var c = (Command)sender;
            // Unsubscribing keeps a later run of the same child from calling this handler twice.
            c.Finished -= OnCommandExecutingFinished;
            _currentInnerIndex++;
            ExecuteNextCommand();
        }

        public override void OnExit()
        {
            // Only a child that is still running needs detaching. After it is detached, its
            // Finished event can no longer restart the sequence.
            if(_currentExecutingCommand!=null)
            {
                _currentExecutingCommand.Finished -= OnCommandExecutingFinished;
                _currentExecutingCommand = null;
                _currentInnerIndex = 0;
            }
            base.OnExit();
        }
        public override Dictionary<string, object> Serialize()
        {
            Dictionary<string, object> dic = new Dictionary<string, object>();
            return dic;
        }
        public override void DeSerialize(Dictionary<string, object> dic)
        {
        }

        public override Block ParentBlock
        {
            get
            {
                return base.ParentBlock;
            }
            set
            {
                base.ParentBlock = value;
                // Each nested command gets the composite's block as its parent, read from
                // _parentBlock after the base setter has run.
                foreach (var c in _innerCommands)
                {
                    c.ParentBlock = _parentBlock;
                }
            }
        }
    
    
    }
}
