using UnityEngine;
using UnityEngine.UI;

namespace Match3Museum
{
    /// <summary>
    /// An event's window: a button that buys the event's item on sale and one that opens the
    /// window adding the event's currency.
    /// </summary>
    public class BaseCelebrationWindow : Common.BaseView
    {
        [SerializeField] private Button _buyItemButton;
        [SerializeField] private Button _currencyButton;

        public override void BindInteractiveUIElements(Common.IUIBinder<EventSources> binder, int id = 0)
        {
            binder.BindSource(EventSources.WND_CELEBRATION_BUY_ITEM, new Common.ButtonEventSource(_buyItemButton));
            binder.BindSource(EventSources.WND_CELEBRATION_CURRENCY, new Common.ButtonEventSource(_currencyButton));
        }

        public override void RegisterManagedUIElements(IWindow owner)
        {
        }
    }
}
