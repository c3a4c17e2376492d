// Stand-in for Fungus's Command and its attribute (the game's fork of Fungus, an outside library): a step of a block, started by Execute (OnEnter) and ended by Continue, which raises Finished; NeverEndsCommand holds its block at rest; Wait continues after its duration (0: the next frame); Call runs another block (its TargetBlock when that is one of the flowchart's blocks, else the block its prefab names) from a command index.
using System;
using System.Collections.Generic;
using Common;
using UnityEngine;

namespace Fungus
{
    [AttributeUsage(AttributeTargets.Class)]
    public class CommandInfoAttribute : Attribute
    {
        public CommandInfoAttribute(string category, string commandName, string helpText, int priority = 0)
        {
            Category = category;
            CommandName = commandName;
            HelpText = helpText;
            Priority = priority;
        }

        public string Category { get; }
        public string CommandName { get; }
        public string HelpText { get; }
        public int Priority { get; }
    }

    public abstract class Command : MonoBehaviour
    {
        [SerializeField] protected bool canLoadFromThisCommand;

        protected Block _parentBlock;

        public event EventHandler<EventArgsGeneric<Command>> Finished;

        public virtual Block ParentBlock { get { return _parentBlock; } set { _parentBlock = value; } }

        public bool IsExecuting { get; set; }

        public bool CanLoadFromThisCommand => canLoadFromThisCommand;

        public Flowchart GetFlowchart()
        {
            return ParentBlock.FlowChart;
        }

        public void Execute()
        {
            OnEnter();
        }

        public virtual void OnEnter()
        {
        }

        public virtual void OnExit()
        {
        }

        public virtual void Continue()
        {
            if (!IsExecuting)
            {
                return;
            }
            IsExecuting = false;
            OnExit();
            Finished?.Invoke(this, new EventArgsGeneric<Command>(this));
        }

        public virtual Color GetButtonColor()
        {
            return Color.white;
        }

        public virtual void Initialize()
        {
        }

        public virtual Dictionary<string, object> Serialize()
        {
            return new Dictionary<string, object>();
        }

        public virtual void DeSerialize(Dictionary<string, object> dic)
        {
        }
    }

    public class NeverEndsCommand : Command
    {
    }

    public class Wait : Command
    {
        [SerializeField] protected float _duration;

        public override void OnEnter()
        {
            Invoke(nameof(OnWaitComplete), _duration);
        }

        private void OnWaitComplete()
        {
            Continue();
        }
    }

    public class Call : Command
    {
        public Block TargetBlock;
        public int startIndex;
        [SerializeField] private string targetBlockName = string.Empty;

        public override void OnEnter()
        {
            GetFlowchart().ForceExecuteBlock(TargetBlock != null && TargetBlock.FlowChart != null ? TargetBlock.BlockName : targetBlockName, startIndex, null);
            Continue();
        }
    }
}
