/*
 * Asks the gallery location controller to create its visual and completes as soon as that call
 * returns, without waiting for any load event.
 */
using Assets.scripts.Common.Gallery.Visual;

namespace Common
{
    public class ShowGalleryLocationCommand : Command
    {
        private readonly IGalleryLocationController _galleryLocationController;

        public ShowGalleryLocationCommand(IGalleryLocationController galleryLocationController)
        {
            _galleryLocationController = galleryLocationController;
        }

        public override void Do()
        {
            _galleryLocationController.CreateVisual();
            OnDone();
        }
    }
}
