namespace Match3Museum
{
	using System;
	using Common;

	/// <summary>
	/// Shows prompts asking the player to allow notifications.
	/// </summary>
	public interface INotificationOfferManager
    {
        event EventHandler<EventArgsGeneric<bool>> MaxLevelReachedNotificationStatus;
        /// <summary>
        /// Reports which offer type was shown and a flag for its outcome.
        /// </summary>
        event EventHandler<EventArgsGeneric<NotificationOfferType, bool>> NotificationOfferIsShown;

        void ShowNotificationOffer(NotificationOfferType notificationOfferType);

        void EnableNotifications();

        /// <summary>
        /// True once the offer has a show time, which only timed offers keep and save.
        /// </summary>
        bool WasOfferShown(NotificationOfferType notificationOfferType);
    }
}
