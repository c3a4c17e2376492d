/*
 * Serializable node of the flowchart transition graph that holds only the name of one block.
 */
using UnityEngine;

namespace Assets.scripts._ipml.Flowchart.TransitionGraph
{
	[System.Serializable]
	public class FlowchartNode
	{
		[SerializeField] private string _block;

		public FlowchartNode(string block)
		{
			_block = block;
		}

		public string Block { get { return _block; } }
	}
}
