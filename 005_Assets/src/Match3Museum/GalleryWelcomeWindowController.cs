/*
 * A modal controller for the gallery welcome popup. Show creates the view on the popups layer, and
 * both the close and play buttons are bound to one handler that just closes the window.
 */
using System.Collections.Generic;
using Common;

namespace Match3Museum
{
    public class GalleryWelcomeWindowController : Window
    {
        private IGalleryWelcomeWindow _window;

        /// <summary>
        /// windowType is not used; the window's type is fixed by TypeWindow.
        /// </summary>
        public GalleryWelcomeWindowController(LogicAtomWindow windowType)
        {
        }

        public override bool IsModal => true;
        public override LogicAtomWindow TypeWindow => LogicAtomWindow.GALLERY_WELCOME;

        protected override void OnBindAction(UIBinder<EventSources> binder)
        {
            binder.BindAction(EventSources.WND_GALLERY_WELCOME_CLOSE, (a, b) => true, OnClose);
            // The play button only closes the popup; this controller starts nothing else.
            binder.BindAction(EventSources.WND_GALLERY_WELCOME_PLAY, (a, b) => true, OnClose);
        }

        public override void Show(UIBinder<EventSources> binder, LocalizationSystem.ILocalizationManager localizationManager, Dictionary<TypeOfParam, object> args)
        {
            base.Show(binder, localizationManager, args);

            _window = CreateView<GalleryWelcomeWindow>(binder, "GalleryWelcomeWindow", GUILayer.Popups);
        }

        private void OnClose(int id)
        {
            Close();
        }
    }
}
