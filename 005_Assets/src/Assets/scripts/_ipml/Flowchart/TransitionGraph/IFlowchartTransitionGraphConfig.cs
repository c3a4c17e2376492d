/*
 * Navigates a graph of flowchart nodes by block name, returning one previous node, all previous
 * nodes, or the next node.
 */
namespace Assets.scripts._ipml.Flowchart.TransitionGraph {
	public interface IFlowchartTransitionGraphConfig {
		FlowchartNode GetPrevNode(string blockName);

		FlowchartNode[] GetPrevNodes(string blockName);

		FlowchartNode GetNextNode(string blockName);
	}
}
