/*
 * Binds its two buttons to the event sources that close the window and get the currency. It
 * registers no managed elements.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Match3Museum
{
    /// <summary>
    /// The add-event-currency view: a button to get the currency and a close button.
    /// </summary>
    public class AddEventCurrencyWindow : Common.BaseView
    {
        [SerializeField]
        private Button _getStarsButton;

        [SerializeField]
        private Button _closeButton;

        public override void BindInteractiveUIElements(Common.IUIBinder<EventSources> binder, int id = 0)
        {
            binder.BindSource(EventSources.WND_ADD_SNOWFLAKES_CLOSE, new Common.ButtonEventSource(_closeButton));
            binder.BindSource(EventSources.WND_ADD_SNOWFLAKES_GET_STARS, new Common.ButtonEventSource(_getStarsButton));
        }

        /// <summary>
        /// Left empty: the view has no elements for its owner to manage.
        /// </summary>
        public override void RegisterManagedUIElements(IWindow owner)
        {
        }
    }
}
