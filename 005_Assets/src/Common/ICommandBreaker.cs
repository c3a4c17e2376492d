/*
 * Registers Fungus commands under string ids so that one of them can later be broken by its id.
 */
using Fungus;

namespace Common {
	public interface ICommandBreaker {
		void RegisterCommand(string id, Command command);
		void BreakCommandWithId(string id);
	}
}
