/*
 * Calls ResetCommandMarkAsCompleted for one command name, then OnDone. The factory passes the same
 * string it uses as the currency reset's diff metadata.
 */
using Match3Museum;

namespace Common
{
	public class ResetCompletedStorageCommand : Command
	{
		private readonly ICompletedCommandsStorage _completedCommandsStorage;
		private readonly string _commandName;

		public ResetCompletedStorageCommand(ICompletedCommandsStorage completedCommandsStorage, string commandName)
		{
			_completedCommandsStorage = completedCommandsStorage;
			_commandName = commandName;
		}

		public override void Do()
		{
			_completedCommandsStorage.ResetCommandMarkAsCompleted(_commandName);
			OnDone();
		}
	}
}
