/*
 * Command that hides the HUD window through the UI manager and then completes immediately.
 */
using Common;
using Zenject;

namespace Match3Museum
{
	public class HideHudCommand: Command
	{
		private readonly IUIManager _uiManager;
		[Inject]
		public HideHudCommand(IUIManager uiManager)
		{
			_uiManager = uiManager;
		}

		public override void Do()
		{
			_uiManager.HideWindow(LogicAtomWindow.HUD, 0);
			OnDone();
		}
	}
}
