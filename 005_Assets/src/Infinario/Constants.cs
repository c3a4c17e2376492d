/*
 * Two string constants, one for tracking and one for updates.
 */
namespace Infinario
{
    internal static class Constants
    {
        public const string ENDPOINT_TRACK = "endpoint_track";
        public const string ENDPOINT_UPDATE = "endpoint_update";
    }
}
