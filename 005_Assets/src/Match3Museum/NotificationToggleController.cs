/*
 * Keeps a tab's notification badge in step with the new-items manager. StartListen updates the
 * badge once and then subscribes to Changed, so each change re-runs the check, and StopListen
 * unsubscribes. The badge is active exactly when the manager has any items of the tab's
 * notification type. A tab with no badge object is left unchanged.
 */
using System;
using System.Linq;
using Assets.scripts.Common.NewItemsNotifications;
using Common;

namespace Match3Museum
{
    public class NotificationToggleController : INotificationToggleController
    {
        private readonly INewItemsManager _newItemsManager;
        private readonly ObjectivesToggleContentPair _pair;

        public NotificationToggleController
        (
            INewItemsManager newItemsManager,
            ObjectivesToggleContentPair pair
        )
        {
            _newItemsManager = newItemsManager;
            _pair = pair;
        }

        public void StartListen()
        {
            Check();
            _newItemsManager.Changed += HandleChanged;
        }

        private void HandleChanged(object sender, EventArgs e)
        {
            Check();
        }

        public void StopListen()
        {
            _newItemsManager.Changed -= HandleChanged;
        }

        private void Check()
        {
            if (_pair.ToggleTabData.Notification != null)
            {
                _pair.ToggleTabData.Notification.SetActive(
                        _newItemsManager.GetItems(_pair.ToggleTabData.NotificationType).Any());
            }
        }
    }
}
