/*
 * Asset that holds flowchart nodes and transitions as serialized lists and answers neighbour
 * queries by block name. OnEnable rebuilds two lookup dictionaries from those lists: nodes keyed
 * by block name, and transitions keyed by each endpoint's block name. The query methods rely on
 * that indexing and filter each block's list by direction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Assets.scripts._ipml.Flowchart.TransitionGraph
{
    public class FlowchartTransitionGraphConfig : ScriptableObject, IFlowchartTransitionGraphConfig
    {
        [SerializeField, HideInInspector]
        private List<FlowchartNode> _nodes = new List<FlowchartNode>();

        [SerializeField, HideInInspector]
        private List<FlowchartTransition> _transitions = new List<FlowchartTransition>();

        /// <summary>
        /// Neither dictionary is serialized; both exist only after OnEnable has filled them from
        /// the lists.
        /// </summary>
        private readonly Dictionary<string, FlowchartNode> _nodesDictionary = new Dictionary<string, FlowchartNode>();
        private readonly Dictionary<string, List<FlowchartTransition>> _transitionsDictionary = new Dictionary<string, List<FlowchartTransition>>();
 
        private void OnEnable()
        {
            _nodesDictionary.Clear();
            foreach (var node in _nodes)
            {
                // Dictionary.Add throws on a repeated block name, so each node in the list must
                // have a distinct Block.
                _nodesDictionary.Add(node.Block, node);
            }

            _transitionsDictionary.Clear();
            foreach (var transition in _transitions)
            {
                // Each transition is filed under both of its endpoints, so a block's list mixes
                // incoming and outgoing edges. A transition from "A" to "B" appears in the lists
                // of both "A" and "B".
                if (!_transitionsDictionary.ContainsKey(transition.From.Block))
                {
                    _transitionsDictionary.Add(transition.From.Block, new List<FlowchartTransition>());
                }

                if (!_transitionsDictionary.ContainsKey(transition.To.Block))
                {
                    _transitionsDictionary.Add(transition.To.Block, new List<FlowchartTransition>());
                }

                _transitionsDictionary[transition.From.Block].Add(transition);
                _transitionsDictionary[transition.To.Block].Add(transition);
            }
        }

        /// <summary>
        /// Returns previous node
        /// </summary>        
        public FlowchartNode GetPrevNode(string blockName)
        {            
            // A block with no transitions in either direction yields null.
            if (!_transitionsDictionary.ContainsKey(blockName))
            {
                return null;
            }

            var result = _transitionsDictionary[blockName].FirstOrDefault(t => t.To.Block == blockName);
            // The From block must have a node entry, otherwise the dictionary indexer throws
            // KeyNotFoundException.
            return result == null ? null : _nodesDictionary[result.From.Block];
        }

        public FlowchartNode[] GetPrevNodes(string blockName)
        {            
            if (!_transitionsDictionary.ContainsKey(blockName))
            {
                // A missing block gives null, while a block with only outgoing edges gives an
                // empty array.
                return null;
            }
                       
            return _transitionsDictionary[blockName].Where(t => t.To.Block == blockName).Select(t=>_nodesDictionary[t.From.Block]).ToArray();
        }

        public FlowchartNode GetNextNode(string blockName)
        {
            if (!_transitionsDictionary.ContainsKey(blockName))
            {
                return null;
            }

            // The first outgoing edge in list order is used, so with several successors only one
            // is returned.
            var result = _transitionsDictionary[blockName].FirstOrDefault(t => t.From.Block == blockName);
            return result == null ? null : _nodesDictionary[result.To.Block];
        }

    }
}
