/*
 * Registers the HUD button as the event source for the enable-notifications action, wrapped in a
 * ButtonEventSource for the given binder.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

namespace Match3Museum
{
    public class NotificationInRandomLevelHudComponent : MonoBehaviour
    {
        [SerializeField] private Button _enableButton;

        public void BindInteractiveUIElements(IUIBinder<EventSources> binder)
        {
            binder.BindSource(EventSources.HUD_ENABLE_NOTIFICATIONS_ACTION, new ButtonEventSource(_enableButton));
        }
    }
}
