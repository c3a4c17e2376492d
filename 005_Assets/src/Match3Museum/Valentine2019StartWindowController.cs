/*
 * Controller that opens the start-of-event popup as a non-modal view on the popup layer and uses
 * the arguments only by passing them to the base Show. The close and continue buttons both close
 * the window with an undefined result, so the two buttons behave the same.
 */
using Common;
using LocalizationSystem;
using System.Collections.Generic;

namespace Match3Museum
{
    public class Valentine2019StartWindowController : Window
    {
        public Valentine2019StartWindowController(LogicAtomWindow typeWindow) : base(typeWindow)
        {
        }

        #region IWindow

        public override bool IsModal => false;

        public override LogicAtomWindow TypeWindow => LogicAtomWindow.VALENTINE_2019_START_WINDOW;

        public override void Show(UIBinder<EventSources> binder, ILocalizationManager localizationManager, Dictionary<TypeOfParam, object> args)
        {
            base.Show(binder, localizationManager, args);

            // The view is created after base.Show, and the returned view is not kept because
            // nothing in this controller updates it later.
            CreateView<Valentine2019StartWindow>(binder, "Valentine2019StartWindow", GUILayer.Popups); 
        }

        #endregion

        protected override void OnBindAction(UIBinder<EventSources> binder)
        {
            binder.BindAction(EventSources.WND_START_VALENTINE2019_WINDOW_CLOSE, (s, s1) => true, HandleCloseClick);
            binder.BindAction(EventSources.WND_START_VALENTINE2019_WINDOW_CONTINUE, (s, s1) => true, HandleContinueClick);
        }
        
        private void HandleContinueClick(int obj)
        {
            Close(LogicAtomWindowResult.Undefined);
        }

        private void HandleCloseClick(int obj)
        {
            Close(LogicAtomWindowResult.Undefined);
        }
    }
}
