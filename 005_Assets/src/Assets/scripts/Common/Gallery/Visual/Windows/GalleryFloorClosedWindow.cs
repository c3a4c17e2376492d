/*
 * A window view with nothing interactive to bind and no managed elements to register, since both
 * overrides are empty.
 */
using Common;

namespace Assets.scripts.Common.Gallery.Visual.Windows
{
    public class GalleryFloorClosedWindow : BaseView
    {
        public override void BindInteractiveUIElements(IUIBinder<EventSources> binder, int id = 0)
        {
        }

        public override void RegisterManagedUIElements(IWindow owner)
        {
        }
    }
}
