/*
 * Serializable data describing one directed edge between two flowchart positions, each given as a
 * block name plus an integer command. Every field is private and serialized with a getter only, so
 * values come from the constructors or from Unity deserialization and cannot be changed
 * afterwards.
 */
using System;
using UnityEngine;

namespace Assets.scripts._ipml.Flowchart.TransitionGraph
{
    [Serializable]
    public class FlowchartTransition
    {
        public FlowchartTransition(TargetFlowchartBlock from, TargetFlowchartBlock to)
        {
            _to = to;
            _from = from;
        }

        [SerializeField]
        private TargetFlowchartBlock _from;

        [SerializeField]
        private TargetFlowchartBlock _to;

        public TargetFlowchartBlock From
        {
            get { return _from; }
        }

        public TargetFlowchartBlock To
        {
            get { return _to; }
        }
    }

    [Serializable]
    public class TargetFlowchartBlock
    {
        /// <summary>
        /// The constructor stores both values as given without validation, so a null block name or
        /// any command number is kept unchanged.
        /// </summary>
        public TargetFlowchartBlock(string block, int command)
        {
            _block = block;
            _command = command;
        }

        [SerializeField]
        private string _block;
        [SerializeField]
        private int _command;

        public string Block
        {
            get { return _block; }
        }

        public int Command
        {
            get { return _command; }
        }
    }
}
