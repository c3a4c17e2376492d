/*
 * Controller that opens the end-of-event popup as a non-modal view on the popup layer and picks
 * the win or lose display from a callback passed in the arguments. Both buttons close the window
 * with an undefined result, so a caller cannot tell which button was pressed.
 */
using Common;
using LocalizationSystem;
using System;
using System.Collections.Generic;

namespace Match3Museum
{

    public class Valentine2019EndWindowController : Window
    {
        public Valentine2019EndWindowController(LogicAtomWindow typeWindow) : base(typeWindow)
        {
        }

        #region IWindow

        public override bool IsModal => false;

        public override LogicAtomWindow TypeWindow => LogicAtomWindow.VALENTINE_2019_END_WINDOW;

        public override void Show(UIBinder<EventSources> binder, ILocalizationManager localizationManager, Dictionary<TypeOfParam, object> args)
        {
            base.Show(binder, localizationManager, args);
                 
            var w = CreateView<Valentine2019EndWindow>(binder, "Valentine2019EndWindow", GUILayer.Popups);
            // Without a TypeOfParam.Action entry the window shows the lose display.
            var win = false;
            if (args.ContainsKey(TypeOfParam.Action))
            {
                // The Action entry must hold a Func<bool>, because the as-cast yields null for any
                // other type and Invoke would then throw.
                win = Convert.ToBoolean((args[TypeOfParam.Action] as Func<bool>).Invoke());
            }
            w.SetWin(win);
        }

        #endregion

        protected override void OnBindAction(UIBinder<EventSources> binder)
        {
            binder.BindAction(EventSources.WND_END_VALENTINE2019_WINDOW_CLOSE, (s, s1) => true, HandleCloseClick);
            binder.BindAction(EventSources.WND_END_VALENTINE2019_WINDOW_CONTINUE, (s, s1) => true, HandleContinueClick);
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
