/*
 * Builds a FlowchartCommandInfo for a Fungus Command.
 */
using Fungus;

namespace Common {
	public interface IFlowchartCommandInfoFactory {
		FlowchartCommandInfo CreateCommandInfo(Command command);
	}
}
