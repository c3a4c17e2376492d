/*
 * Startup step that initializes the gallery interactives controller and reports completion as soon
 * as that call returns.
 */
using Assets.scripts.Common.Gallery.Flow;

namespace Common
{
	public class InitInteractivesCommand : Command
	{
		private readonly IGalleryInteractivesController _controller;

		public InitInteractivesCommand(IGalleryInteractivesController controller)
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
