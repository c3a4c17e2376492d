// Stand-in for Fungus's Block (the game's fork of Fungus, an outside library): a named list of commands (the Command components on its object, in order) that runs them one after another; each command ends with Continue, and the block ends after the last.
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using Match3Museum;
using UnityEngine;

namespace Fungus
{
    public class Block : MonoBehaviour
    {
        [SerializeField] protected string blockName = FungusConstants.DefaultBlockName;
        [SerializeField] protected StoryChainType chainType;
        [SerializeField] protected bool nonSkippable;

        private Flowchart _flowchart;
        private Action _onComplete;

        public string BlockName { get { return blockName; } set { blockName = value; } }

        public StoryChainType ChainType => chainType;

        public bool NonSkippable => nonSkippable;

        public ExecutionState State { get; private set; }

        public bool IsExecuting => State == ExecutionState.Executing;

        public Command ActiveCommand { get; private set; }

        public int ActiveCommandIndex { get; private set; }

        public Flowchart FlowChart
        {
            get { return _flowchart; }
            set
            {
                _flowchart = value;
                CommandList.ForEach(c => c.ParentBlock = this);
            }
        }

        public List<Command> CommandList => GetComponents<Command>().ToList();

        internal void Execute(int commandIndex, Action onComplete)
        {
            State = ExecutionState.Executing;
            _onComplete = onComplete;
            ExecuteCommand(commandIndex);
        }

        private void ExecuteCommand(int index)
        {
            var commands = CommandList;
            if (State != ExecutionState.Executing)
            {
                return;
            }
            if (index >= commands.Count)
            {
                Stop();
                var onComplete = _onComplete;
                _onComplete = null;
                onComplete?.Invoke();
                return;
            }
            ActiveCommandIndex = index;
            ActiveCommand = commands[index];
            ActiveCommand.ParentBlock = this;
            ActiveCommand.IsExecuting = true;
            ActiveCommand.Finished += HandleCommandFinished;
            _flowchart.OnCommandStarted();
            ActiveCommand.Execute();
        }

        private void HandleCommandFinished(object sender, EventArgsGeneric<Command> e)
        {
            e.SomeObject.Finished -= HandleCommandFinished;
            var next = ActiveCommandIndex + 1;
            _flowchart.RunStep(this, () => ExecuteCommand(next));
        }

        internal void Stop()
        {
            if (ActiveCommand != null)
            {
                ActiveCommand.Finished -= HandleCommandFinished;
                ActiveCommand.IsExecuting = false;
            }
            ActiveCommand = null;
            State = ExecutionState.Idle;
        }
    }
}
