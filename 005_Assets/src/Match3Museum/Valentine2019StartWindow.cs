/*
 * View for the start-of-event popup that only registers its close and continue buttons as event
 * sources, under the keys that Valentine2019StartWindowController binds to. It holds no other
 * state.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

namespace Match3Museum
{
    public class Valentine2019StartWindow : BaseView
    {
        public override void BindInteractiveUIElements(IUIBinder<EventSources> binder, int id = 0)
        {
            binder.BindSource(EventSources.WND_START_VALENTINE2019_WINDOW_CLOSE, new ButtonEventSource(_closeButton));
            binder.BindSource(EventSources.WND_START_VALENTINE2019_WINDOW_CONTINUE, new ButtonEventSource(_continueButton));
        }
        
        public override void RegisterManagedUIElements(IWindow owner)
        {
           
        }

        [SerializeField]
        private Button _continueButton;

        [SerializeField]
        private Button _closeButton;
    }
}
