using System.Collections.Generic;
using Assets.scripts.Common.States;
using Common;
using LocalizationSystem;

namespace Match3Museum
{
    /// <summary>
    /// The gallery's coming-soon popup from the start button: close goes back to the museum,
    /// continue (when the gallery can go on) only closes it.
    /// </summary>
    public class GalleryComingSoonWindowController : Window
    {
        private readonly IStatesManager<GameStateTypes> _statesManager;

        public GalleryComingSoonWindowController(LogicAtomWindow windowType, IStatesManager<GameStateTypes> statesManager)
            : base(windowType)
        {
            _statesManager = statesManager;
        }

        public override void Show(UIBinder<EventSources> binder, ILocalizationManager localizationManager, Dictionary<TypeOfParam, object> args)
        {
            base.Show(binder, localizationManager, args);

            IGalleryComingSoonWindow window = CreateView<GalleryComingSoonWindow>(binder, "GalleryComingSoonWindow", GUILayer.Popups);
            // args must hold a GalleryFinishedPopupData under Object; a missing key or another
            // type throws here.
            var popup = (GalleryFinishedPopupData)args[TypeOfParam.Object];
            window.SetCanContinue(popup.CanContinue);
            // Both texts are keys handed to the window, picked by CanContinue.
            window.SetDescription(popup.CanContinue ? "gallery_coming_soon_free_pictures" : "gallery_coming_soon");
            window.SetContinueDescription("gallery_coming_soon_continue");
        }

        protected override void OnBindAction(UIBinder<EventSources> binder)
        {
            // Neither button is ever locked: the check always returns true.
            binder.BindAction(EventSources.WND_GALLERY_COMING_SOON_CLOSE_BUTTON, (s, s1) => true, HandleCloseClick);
            binder.BindAction(EventSources.WND_GALLERY_COMING_SOON_CONTINUE_BUTTON, (s, s1) => true, HandleContinueClick);
        }

        private void HandleCloseClick(int obj)
        {
            // Closes before switching state, so the window is gone when Story begins.
            Close(LogicAtomWindowResult.Undefined);
            _statesManager.SetState(GameStateTypes.Story);
        }

        private void HandleContinueClick(int obj)
        {
            Close(LogicAtomWindowResult.Undefined);
        }
    }
}
