/*
 * Window controller that shows the Halloween start popup on the popup layer. It closes the popup
 * with an undefined result when either the close button or the continue button is pressed. It
 * ignores the show arguments and keeps no reference to the created view.
 */
using System.Collections.Generic;
using Common;
using LocalizationSystem;

namespace Match3Museum
{
    public class HalloweenStartWindowController : Window
    {
        public HalloweenStartWindowController(LogicAtomWindow typeWindow)
        {
        }

        public override bool IsModal => false;

        public override LogicAtomWindow TypeWindow => LogicAtomWindow.HALLOWEEN_EVENT_START_WINDOW;

        public override void Show(
            UIBinder<EventSources> binder,
            ILocalizationManager localizationManager,
            Dictionary<TypeOfParam, object> args)
        {
            base.Show(binder, localizationManager, args);

            // The view is held only in a local because nothing later calls into it.
            var window = this.CreateView<HalloweenStartWindow>(binder, "HalloweenStartWindow", GUILayer.Popups);
        }

        protected override void OnBindAction(UIBinder<EventSources> binder)
        {
            // Both handlers close with the same result, so a caller cannot tell which button was
            // used.
            binder.BindAction(EventSources.WND_START_HALLOWEEN_WINDOW_CLOSE, (s, s1) => true, this.HandleCloseClick);
            binder.BindAction(EventSources.WND_START_HALLOWEEN_WINDOW_CONTINUE, (s, s1) => true,
                this.HandleContinueClick);
        }

        private void HandleContinueClick(int obj)
        {
            this.Close(LogicAtomWindowResult.Undefined);
        }

        private void HandleCloseClick(int obj)
        {
            this.Close(LogicAtomWindowResult.Undefined);
        }
    }
}
