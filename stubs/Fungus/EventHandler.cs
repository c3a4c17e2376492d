// Stand-in for Fungus's event handlers (the game's fork of Fungus, an outside library): a component of a block that starts that block when its event comes.
using System;
using UnityEngine;

namespace Fungus
{
    [AttributeUsage(AttributeTargets.Class)]
    public class EventHandlerInfoAttribute : Attribute
    {
        public EventHandlerInfoAttribute(string category, string eventHandlerName, string helpText)
        {
            Category = category;
            EventHandlerName = eventHandlerName;
            HelpText = helpText;
        }

        public string Category { get; }
        public string EventHandlerName { get; }
        public string HelpText { get; }
    }

    public class EventHandler : MonoBehaviour
    {
        public Block ParentBlock => GetComponent<Block>();

        public virtual bool ExecuteBlock()
        {
            var block = ParentBlock;
            if (block == null || block.IsExecuting)
            {
                return false;
            }
            block.FlowChart.ExecuteBlock(block);
            return true;
        }

        public virtual string GetSummary()
        {
            return string.Empty;
        }
    }

    public class ExecuteHandler : EventHandler
    {
    }
}
