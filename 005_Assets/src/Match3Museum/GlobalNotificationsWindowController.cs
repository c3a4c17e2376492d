using System.Collections.Generic;
using Common;

namespace Match3Museum
{
    /// <summary>
    /// The offer to turn notifications on: its text, tip and pair of buttons come from the offer's
    /// settings; turning them on goes through the notification offer manager.
    /// </summary>
    public class GlobalNotificationsWindowController : Window
    {
        private readonly INotificationOfferManager _notificationOfferManager;
        private readonly IPlayerProgress _playerProgress;

        public GlobalNotificationsWindowController(LogicAtomWindow windowType, INotificationOfferManager notificationOfferManager,
            IPlayerProgress playerProgress) : base(windowType)
        {
            _notificationOfferManager = notificationOfferManager;
            _playerProgress = playerProgress;
        }

        public override bool IsModal => true;

        public NotificationOfferType NotificationOfferType { get; private set; }

        public override void Show(UIBinder<EventSources> binder, LocalizationSystem.ILocalizationManager localizationManager, Dictionary<TypeOfParam, object> args)
        {
            // args must hold AdditionalItem, Mode, Text and Item with these types. A missing key
            // or another type throws before the view is created.
            NotificationOfferType = (NotificationOfferType) args[TypeOfParam.AdditionalItem];
            base.Show(binder, localizationManager, args);

            CreateView<GlobalNotificationsWindow>(binder, "GlobalNotificationsWindow", GUILayer.Popups)
                .Init((NotificationViewType) args[TypeOfParam.Mode], (string) args[TypeOfParam.Text],
                    (string) args[TypeOfParam.Item], _playerProgress.IsNotificationsEnabled);
        }

        protected override void OnBindAction(UIBinder<EventSources> binder)
        {
            // Not now and play only close the window. Ok and notify turn notifications on first,
            // then close. No tutorial check gates these buttons.
            binder.BindAction(EventSources.WND_GLOBAL_NOTIFICATIONS_NOT_NOW, (s1, s2) => true, OnClickClose);
            binder.BindAction(EventSources.WND_GLOBAL_NOTIFICATIONS_PLAY, (s1, s2) => true, OnClickClose);
            binder.BindAction(EventSources.WND_GLOBAL_NOTIFICATIONS_OK, (s1, s2) => true, OnClickEnable);
            binder.BindAction(EventSources.WND_GLOBAL_NOTIFICATIONS_NOTIFY, (s1, s2) => true, OnClickEnable);
        }

        private void OnClickEnable(int obj)
        {
            _notificationOfferManager.EnableNotifications();
            Close(LogicAtomWindowResult.Undefined);
        }

        private void OnClickClose(int obj)
        {
            Close(LogicAtomWindowResult.Undefined);
        }
    }
}
