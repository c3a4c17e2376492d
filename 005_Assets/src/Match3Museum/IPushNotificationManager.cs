namespace Match3Museum
{
    /// <summary>
    /// Schedules the reminder notification when the app goes to the background or quits; it has
    /// nothing to call.
    /// </summary>
    public interface IPushNotificationManager
    {
    }
}
