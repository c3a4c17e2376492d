/*
 * Two notification view layouts, where NotNowAndOk is 0 and so the default.
 */
namespace Match3Museum
{
    public enum NotificationViewType
    {
        NotNowAndOk, PlayAndNotify
    }
}
