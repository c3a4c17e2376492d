/*
 * Startup step that calls Initialize on the UI manager and reports completion right after it
 * returns.
 */
namespace Common
{
	public class InitUIManagerCommand : Command
	{
		private readonly Match3Museum.IUIManager _uiManager;

		public InitUIManagerCommand(Match3Museum.IUIManager uiManager)
		{
			_uiManager = uiManager;
		}

		public override void Do()
		{
			_uiManager.Initialize();
			OnDone();
		}
	}
}
