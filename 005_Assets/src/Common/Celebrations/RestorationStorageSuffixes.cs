/*
 * Holds the suffix appended to a storage key for restoration data.
 */
namespace Common.Celebrations
{
    public static class RestorationStorageSuffixes
    {
        public const string Restoration = "_restoration";
    }
}
