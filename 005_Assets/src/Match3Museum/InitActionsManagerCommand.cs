/*
 * Command that initializes the actions manager and signals completion once Init returns.
 */
using Common;
using Zenject;

namespace Match3Museum
{
	public class InitActionsManagerCommand: Command
	{
		private readonly IActionsManager _actionsManager;
		[Inject]
		public InitActionsManagerCommand(IActionsManager actionsManager)
		{
			_actionsManager = actionsManager;
		}

		public override void Do()
		{
			_actionsManager.Init();
			OnDone();
		}
	}
}
