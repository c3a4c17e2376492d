/*
 * Channels a log message can belong to; Undefined is zero.
 */
namespace WelriNex
{
    public enum LoggerChannel
    {
        Undefined,
        Game,
        Unity,
        Infinario,
        RateUs,
        LocalNotifications
    }
}
