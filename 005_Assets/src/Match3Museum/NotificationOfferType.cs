/*
 * Reasons for raising a notification offer, where Update is 0 and so the default.
 */
namespace Match3Museum
{
    public enum NotificationOfferType
    {
        Update,
        AnyEventIsFinished,
        AnyOfferIsShown,
        EmptyLives,
        MaxLevelReached,
        FromSettings
    }
}
