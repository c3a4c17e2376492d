/*
 * Window controller that creates the Halloween end popup on the popup layer and chooses the win or
 * lose panel from an optional show argument. It closes with an undefined result when either bound
 * button fires. Show calls base.Show before it creates the view.
 */
using System;
using System.Collections.Generic;
using Common;
using LocalizationSystem;

namespace Match3Museum
{
    public class HalloweenEndWindowController : Window
    {
        public HalloweenEndWindowController(LogicAtomWindow typeWindow)
        {
        }

        public override bool IsModal => false;

        public override LogicAtomWindow TypeWindow => LogicAtomWindow.HALLOWEEN_EVENT_END_WINDOW;

        public override void Show(
            UIBinder<EventSources> binder,
            ILocalizationManager localizationManager,
            Dictionary<TypeOfParam, object> args)
        {
            base.Show(binder, localizationManager, args);

            var window = this.CreateView<HalloweenEndWindow>(binder, "HalloweenEndWindow", GUILayer.Popups);

            // With no Action argument the popup shows the lose panel.
            var isWin = false;

            if (args.ContainsKey(TypeOfParam.Action))
            {
                // The Action entry is cast to Func<bool> and invoked once. If the entry holds
                // another type, the cast gives null and Invoke throws.
                isWin = Convert.ToBoolean((args[TypeOfParam.Action] as Func<bool>).Invoke());
            }

            window.SetWin(isWin);
        }

        protected override void OnBindAction(UIBinder<EventSources> binder)
        {
            // The filters always return true, so every event from both sources reaches its
            // handler.
            binder.BindAction(EventSources.WND_END_HALLOWEEN_WINDOW_CLOSE, (s, s1) => true, this.HandleCloseClick);
            binder.BindAction(EventSources.WND_END_HALLOWEEN_WINDOW_CONTINUE, (s, s1) => true,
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
