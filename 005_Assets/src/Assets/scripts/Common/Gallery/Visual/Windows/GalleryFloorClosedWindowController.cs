/*
 * Window controller for the closed gallery floor popup. Show runs the base Show and then creates
 * the GalleryFloorClosedWindow view on the popups layer. The window reports itself as non-modal,
 * blocks escape and binds no actions.
 */
using System.Collections.Generic;
using Assets.scripts.Common.Gallery.Visual.Windows;
using Common;
using Match3Museum;

namespace Assets.scripts.Common.Gallery.Visual.Windows
{
    public class GalleryFloorClosedWindowController: Window
    {
        public GalleryFloorClosedWindowController(LogicAtomWindow type)
        {
            // This is set in the constructor, so escape is blocked for the whole life of the
            // window.
            BlockEscape = true;
        }

        public override bool IsModal
        {
            get { return false; }
        }

        public override LogicAtomWindow TypeWindow
        {
            get { return LogicAtomWindow.GALLERY_FLOOR_CLOSED_WINDOW; }
        }

        protected override void OnBindAction(UIBinder<EventSources> binder)
        {
        }

        public override void Show(UIBinder<EventSources> binder, LocalizationSystem.ILocalizationManager localizationManager,
            Dictionary<TypeOfParam, object> args)
        {
            base.Show(binder, localizationManager, args);
            var controller=CreateView<GalleryFloorClosedWindow>(binder, @"GalleryFloorClosedWindow", GUILayer.Popups, 0, false, true,false);
        }
    }
}
