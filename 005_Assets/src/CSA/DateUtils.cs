/*
 * Formats the local time with its UTC offset as a timestamp string.
 */
using System;

namespace CSA
{
    public static class DateUtils
    {
        public static string GetDateTimeString()
        {
            // Hyphens replace colons, six fractional-second digits follow, and 'z' appends the
            // offset in whole hours.
            return DateTimeOffset.Now.ToString("yyyy-MM-dd HH-mm-ss-ffffff z");
        }
    }
}
