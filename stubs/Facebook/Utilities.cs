// Stand-in for the Facebook SDK for Unity's Facebook.Unity.Utilities (not rebuilt): only the Unix-time helper the game calls.
using System;

namespace Facebook.Unity
{
    public static class Utilities
    {
        private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public static long TotalSeconds(this DateTime dateTime)
        {
            return (long)(dateTime - UnixEpoch).TotalSeconds;
        }
    }
}
