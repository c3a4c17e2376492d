/*
 * Startup step that initializes the narrative states controller, then reports completion
 * synchronously without waiting for any callback from it.
 */
using Assets.scripts.Common.States.Narrative;

namespace Common
{
	public class InitNarrativeVisualStateControllerCommand : Command
	{
		private readonly INarrativeStatesController _controller;

		public InitNarrativeVisualStateControllerCommand(INarrativeStatesController controller)
		{
			_controller = controller;
		}

		public override void Do()
		{
			_controller.Initialize();
			OnDone();
		}
	}
}
