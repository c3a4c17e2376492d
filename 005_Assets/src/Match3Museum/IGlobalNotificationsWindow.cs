/*
 * Declares a notifications window initialised with a view type, a description key, a tip key and
 * an enabled flag.
 */
namespace Match3Museum
{
    public interface IGlobalNotificationsWindow
    {
        void Init(NotificationViewType notificationViewType, string descriptionKey, string tipKey, bool notifocationsEnabled);
    }
}
