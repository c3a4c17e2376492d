/*
 * Startup step that initializes the gallery tasks, gallery flow, unlocked floors and
 * completed-pictures listener in that order, then reports completion. It waits on no event, so
 * OnDone fires as soon as all four Initialize calls return.
 */
using Assets.scripts.Common.Flow;
using Assets.scripts.Common.Gallery.Floors;
using Assets.scripts.Common.Gallery.Flow;

namespace Common
{
	public class InitGalleryFlowCommand : Command
	{
		private readonly IGalleryTasksController _galleryTasksController;
		private readonly IGalleryFlowController _galleryFlowController;
		private readonly IUnlockedFloorsController _unlockedFloorsController;
        private readonly ICompletedPicturesListener _completedPicturesListener;

		public InitGalleryFlowCommand(
			IGalleryTasksController galleryTasksController,
			IGalleryFlowController galleryFlowController,
			IUnlockedFloorsController unlockedFloorsController,
            ICompletedPicturesListener completedPicturesListener)
		{
			_galleryTasksController = galleryTasksController;
			_galleryFlowController = galleryFlowController;
			_unlockedFloorsController = unlockedFloorsController;
            _completedPicturesListener = completedPicturesListener;
		}

		public override void Do()
		{
			_galleryTasksController.Initialize();
			_galleryFlowController.Initialize();
			_unlockedFloorsController.Initialize();
		    _completedPicturesListener.Initialize();
			// Completion is signalled synchronously, right after the last Initialize call returns.
			OnDone();
		}
	}
}
