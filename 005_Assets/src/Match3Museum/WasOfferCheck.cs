/*
 * Checks whether the notification offers named by the check's value are done, and asks for a
 * recheck whenever the global notifications window opens or closes. Passed hands each value to
 * IsGoneOrActive through PassedWithCondition. An offer shown in that window right now passes only
 * for the "gone_or_active" type; otherwise it passes once the offer manager reports it shown.
 * Subscribe and Unsubscribe add and remove the same two window handlers.
 */
using System;
using System.Globalization;
using Common;

namespace Match3Museum
{
    /// <summary>
    /// The value names notification offers. With "gone" an offer passes once it was shown (its
    /// saved show time is set) and its window is closed; with "gone_or_active" also while its
    /// window is open.
    /// </summary>
    public class WasOfferCheck : CheckBase
    {
        private const string GONE_OR_ACTIVE = "gone_or_active";

        private readonly string _type;
        private readonly INotificationOfferManager _notificationOfferManager;
        private readonly IUIManager _uiManager;

        public WasOfferCheck(string type, CheckData checkData, INotificationOfferManager notificationOfferManager, IUIManager uiManager) : base(checkData)
        {
            _type = type;
            _notificationOfferManager = notificationOfferManager;
            _uiManager = uiManager;
        }

        private void UiManagerOnOpenWindowEvent(object sender, EventArgsGeneric<IWindow> e)
        {
            // Other windows are ignored. Only this window's opening or closing can change whether
            // an offer is active.
            if (e.SomeObject != null && e.SomeObject.TypeWindow == LogicAtomWindow.GLOBAL_NOTIFICATIONS_WINDOW)
            {
                OnChanged();
            }
        }

        private void UiManagerOnCloseWindowEvent(object sender, EventArgsGeneric<IWindow, LogicAtomWindowResult> e)
        {
            if (e.SomeFirstObject != null && e.SomeFirstObject.TypeWindow == LogicAtomWindow.GLOBAL_NOTIFICATIONS_WINDOW)
            {
                OnChanged();
            }
        }

        public override bool Passed()
        {
            return PassedWithCondition(IsGoneOrActive);
        }

        private bool IsGoneOrActive(object offer)
        {
            NotificationOfferType notificationOfferType;
            // The name is matched case-insensitively, and a value that names no
            // NotificationOfferType fails.
            if (!Enum.TryParse(Convert.ToString(offer, CultureInfo.InvariantCulture), true, out notificationOfferType))
            {
                return false;
            }

            // Takes the window of this atom nearest the top. A controller of another type counts
            // as no offer being active.
            var window = _uiManager.GetWindow(LogicAtomWindow.GLOBAL_NOTIFICATIONS_WINDOW) as GlobalNotificationsWindowController;
            var isActive = window != null && window.NotificationOfferType == notificationOfferType;
            // Example: with type "gone", an offer on screen fails even if it was shown before.
            // Once its window closes, the answer comes from WasOfferShown.
            return isActive ? _type == GONE_OR_ACTIVE : _notificationOfferManager.WasOfferShown(notificationOfferType);
        }

        public override void Subscribe()
        {
            _uiManager.OpenWindowEvent += UiManagerOnOpenWindowEvent;
            _uiManager.CloseWindowEvent += UiManagerOnCloseWindowEvent;
        }

        public override void Unsubscribe()
        {
            _uiManager.OpenWindowEvent -= UiManagerOnOpenWindowEvent;
            _uiManager.CloseWindowEvent -= UiManagerOnCloseWindowEvent;
        }
    }
}
