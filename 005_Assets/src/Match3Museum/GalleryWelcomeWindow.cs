/*
 * A Unity view for the gallery welcome popup. It binds its close and play buttons to their event
 * sources and registers no managed UI elements.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

namespace Match3Museum
{
    public class GalleryWelcomeWindow : BaseView, IGalleryWelcomeWindow
    {
        [SerializeField]
        private Button _closeButton;

        [SerializeField]
        private Button _playButton;

        public override void BindInteractiveUIElements(IUIBinder<EventSources> binder, int id = 0)
        {
            binder.BindSource(EventSources.WND_GALLERY_WELCOME_CLOSE, new ButtonEventSource(_closeButton));
            binder.BindSource(EventSources.WND_GALLERY_WELCOME_PLAY, new ButtonEventSource(_playButton));
        }

        public override void RegisterManagedUIElements(IWindow owner)
        {
        }
    }
}
