/*
 * Non-modal controller for the New Year 2019 end popup. Show creates the view and reads the
 * outcome from the Action argument, and both the continue and close buttons just close the window.
 */
using System;
using System.Collections.Generic;
using Common;
using LocalizationSystem;

namespace Assets.scripts._ipml.UI
{
    public class NewYear2019EndWindowController : Window
    {
        public NewYear2019EndWindowController(LogicAtomWindow typeWindow) :
            base()
        {

        }

        public override bool IsModal
        {
            get
            {
                return false;
            }
        }

        public override LogicAtomWindow TypeWindow
        {
            get
            {
                return LogicAtomWindow.NEWYEAR2019_EVENT_END_WINDOW;
            }
        }

        public override void Show(UIBinder<EventSources> binder, ILocalizationManager localizationManager, Dictionary<TypeOfParam, object> args)
        {
            base.Show(binder, localizationManager, args);

            var view = this.CreateView<NewYear2019EndWindow>(binder, "NewYear2019EndWindow", GUILayer.Popups, 0, true, true, false);

            var win = false;
            // Without an Action argument the popup shows the lose state. With one,
            // Convert.ToBoolean turns a bool, a number (nonzero is true) or the string "True" or
            // "False" into the flag, and it throws on any other string.
            if (args.ContainsKey(TypeOfParam.Action))
            {
                win = Convert.ToBoolean(args[TypeOfParam.Action]);
            }
            view.SetWin(win);
        }

        protected override void OnBindAction(UIBinder<EventSources> binder)
        {
            binder.BindAction(EventSources.WND_END_NEWYEAR2019_WINDOW_CLOSE,
                (s, s1) => true, HandleCloseClick);
            // Continue has the same effect as close, so either button ends the popup.
            binder.BindAction(EventSources.WND_END_NEWYEAR2019_WINDOW_CONTINUE,
                (s, s1) => true, HandleContinueClick);
        }

        private void HandleContinueClick(int obj)
        {
            Close();
        }

        private void HandleCloseClick(int obj)
        {
            Close();
        }
    }
}
