/*
 * Resets every action tied to a named check through the actions manager, then calls OnDone. The
 * factory passes its event-active check name.
 */
using Match3Museum;

namespace Common
{
	public class ResetAllActionsCommand : Command
	{
		private readonly IActionsManager _actionsManager;
		private readonly string _checkName;

		public ResetAllActionsCommand(IActionsManager actionsManager, string checkName)
		{
			_actionsManager = actionsManager;
			_checkName = checkName;
		}

		public override void Do()
		{
			_actionsManager.ResetAllActionsWithCheck(_checkName); 
			OnDone();
		}
	}
}
