/*
 * View for the New Year 2019 start popup. It only registers its continue and close buttons with
 * the binder under their own event source ids, and it has no managed elements and no data setters.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.scripts._ipml.UI
{
    public class NewYear2019StartWindow : global::Common.BaseView 
    {
        [SerializeField] private Button _continueButton;

        [SerializeField] private Button _closeButton;

        public override void BindInteractiveUIElements(global::Common.IUIBinder<EventSources> binder, int id = 0)
        {
            binder.BindSource(EventSources.WND_START_NEWYEAR2019_WINDOW_CLOSE,
                new global::Common.ButtonEventSource(_closeButton));

            binder.BindSource(EventSources.WND_START_NEWYEAR2019_WINDOW_CONTINUE,
                new global::Common.ButtonEventSource(_continueButton));
        }

        public override void RegisterManagedUIElements(IWindow owner)
        {

        }
    }
}
