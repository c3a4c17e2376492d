/*
 * Log severities from Debug to Critical, with Undefined as zero.
 */
namespace WelriNex
{
    public enum LoggerLevel
    {
        Undefined,
        Debug,
        Info,
        Warning,
        Error,
        Critical,
    }
}
