using System;

namespace Infinario
{
    /// <summary>
    /// Timestamps are seconds since 1970-01-01 UTC with a fraction; NaN or an infinity means the
    /// caller gave none.
    /// </summary>
    internal static class Utils
    {
        private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public static bool IsDoubleDefined(double value)
        {
            return !double.IsNaN(value) && !double.IsInfinity(value);
        }

        public static double GetCurrentTimestamp()
        {
            return (DateTime.UtcNow - UnixEpoch).TotalSeconds;
        }
    }
}
