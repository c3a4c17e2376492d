/*
 * Looks up flowchart block infos by story chain or by block name.
 */
using Match3Museum;

namespace Common {
	public interface IFlowchartCommandsConfig {
		FlowchartBlockInfo[] GetBlocksByChain(StoryChainType chain);
		FlowchartBlockInfo GetBlockByName(string blockName);
	}
}
