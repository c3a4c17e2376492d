/*
 * Popup view for the Halloween start screen that only registers its close and continue buttons
 * with the UI binder. It has nothing to display and manages no child elements.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Match3Museum
{
    public class HalloweenStartWindow : Common.BaseView
    {
        [SerializeField]
        private Button _continueButton;

        [SerializeField]
        private Button _closeButton;

        public HalloweenStartWindow()
        {
        }

        public override void BindInteractiveUIElements(
            Common.IUIBinder<EventSources> binder,
            int id = 0)
        {
            
            // These IDs have to match the ones the start controller binds actions to.
            binder.BindSource(EventSources.WND_START_HALLOWEEN_WINDOW_CLOSE, new Common.ButtonEventSource(this._closeButton));
            binder.BindSource(EventSources.WND_START_HALLOWEEN_WINDOW_CONTINUE, new Common.ButtonEventSource(this._continueButton));
        }

        public override void RegisterManagedUIElements(IWindow owner)
        {
        }
    }
}
