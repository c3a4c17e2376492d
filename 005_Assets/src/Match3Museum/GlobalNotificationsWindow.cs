using Common;
using LocalizationSystem;
using UnityEngine;
using UnityEngine.UI;

namespace Match3Museum
{
    /// <summary>
    /// View of the notifications offer: the description and tip, and the pair of buttons its view
    /// type names.
    /// </summary>
    public class GlobalNotificationsWindow : BaseView, IGlobalNotificationsWindow
    {
        [SerializeField] private ComponentLocalizator _description;
        [SerializeField] private ComponentLocalizator _tip;
        [SerializeField] private Button _notNowButton;
        [SerializeField] private Button _okButton;
        [SerializeField] private Button _playButton;
        [SerializeField] private Button _notifyButton;

        public void Init(NotificationViewType notificationViewType, string descriptionKey, string tipKey, bool notifocationsEnabled)
        {
            _description.SetKey(descriptionKey);
            _tip.SetKey(tipKey);
            // NotNowAndOk shows not-now and ok. PlayAndNotify shows play, and shows notify only
            // while notifications are off. Any other view type shows none of the four buttons.
            _notNowButton.gameObject.SetActive(notificationViewType == NotificationViewType.NotNowAndOk);
            _okButton.gameObject.SetActive(notificationViewType == NotificationViewType.NotNowAndOk);
            _playButton.gameObject.SetActive(notificationViewType == NotificationViewType.PlayAndNotify);
            _notifyButton.gameObject.SetActive(notificationViewType == NotificationViewType.PlayAndNotify && !notifocationsEnabled);
        }

        public override void BindInteractiveUIElements(IUIBinder<EventSources> binder, int id = 0)
        {
            // All four buttons are bound whatever the view type; a hidden button receives no
            // clicks.
            binder.BindSource(EventSources.WND_GLOBAL_NOTIFICATIONS_NOT_NOW, new ButtonEventSource(_notNowButton));
            binder.BindSource(EventSources.WND_GLOBAL_NOTIFICATIONS_OK, new ButtonEventSource(_okButton));
            binder.BindSource(EventSources.WND_GLOBAL_NOTIFICATIONS_PLAY, new ButtonEventSource(_playButton));
            binder.BindSource(EventSources.WND_GLOBAL_NOTIFICATIONS_NOTIFY, new ButtonEventSource(_notifyButton));
        }

        public override void RegisterManagedUIElements(IWindow owner) { }
    }
}
