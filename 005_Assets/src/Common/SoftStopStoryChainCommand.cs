/*
 * Soft-stops a story chain at a named ending block, unless an optional final block is already
 * executing. In that case the stop is skipped and the command completes as it is. OnDone is called
 * on both paths, always within Do.
 */
using System;
using Fungus;
using Match3Museum;
using UnityEngine;

namespace Common
{
    public class SoftStopStoryChainCommand : Command
    {
        private readonly IFlowchart _flowchart;
        private readonly StoryChainType _storyChainType;
        private readonly string _endingEventBlockName;
        private readonly string _finalEventBlockName;

        public SoftStopStoryChainCommand(IFlowchart flowchart, StoryChainType storyChainType, string endingEventBlockName, string finalEventBlockName = null)
        {
            _flowchart = flowchart;
            _storyChainType = storyChainType;
            _endingEventBlockName = endingEventBlockName;
            _finalEventBlockName = finalEventBlockName;
        }

        public override void Do()
        {
            // A null or empty final block name skips the search, so the chain is always
            // soft-stopped.
            if (!String.IsNullOrEmpty(_finalEventBlockName))
            {
                // The search uses the first executing block whose BlockName matches exactly.
                var block = _flowchart.GetExecutingBlocks().Find(t => t.BlockName == _finalEventBlockName);
                if (block != null)
                {
                    OnDone();
                    return;
                }
            }
            _flowchart.SoftStopStoryChain(_storyChainType, _endingEventBlockName);
            OnDone();
        }
    }
}
