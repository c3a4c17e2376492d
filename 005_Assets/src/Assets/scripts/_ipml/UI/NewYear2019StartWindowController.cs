/*
 * Controls a non-modal popup shown at the start of the NewYear2019 event. Show runs the base
 * window setup first and then builds the NewYear2019StartWindow view on the popups layer.
 * OnBindAction links the view's close and continue event sources to two handlers that both close
 * the window with an Undefined result, so the caller cannot tell which button was pressed.
 */
using System.Collections.Generic;
using Common;
using Match3Museum;

namespace Assets.scripts._ipml.UI
{
    public class NewYear2019StartWindowController : Window
    {
        public NewYear2019StartWindowController(LogicAtomWindow typeWindow) 
        { 
        }

        public override bool IsModal 
        { 
            get { return false; }
        }

        public override LogicAtomWindow TypeWindow
        {
            get { return LogicAtomWindow.NEWYEAR2019_EVENT_START_WINDOW; }
        }

        public override void Show(UIBinder<EventSources> binder, LocalizationSystem.ILocalizationManager localizationManager, Dictionary<TypeOfParam, object> args)
        {
            base.Show(binder, localizationManager, args);

            CreateView<NewYear2019StartWindow>(binder, "NewYear2019StartWindow", GUILayer.Popups);
        }

        protected override void OnBindAction(UIBinder<EventSources> binder)
        {
            // The second argument returns true for any input, so it filters out no event from
            // either source.
            binder.BindAction(
                            EventSources.WND_START_NEWYEAR2019_WINDOW_CLOSE,
                            (s, s1) => true,
                            HandleCloseClick);

            binder.BindAction(
                            EventSources.WND_START_NEWYEAR2019_WINDOW_CONTINUE,
                            (s, s1) => true,
                            HandleContinueClick);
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
