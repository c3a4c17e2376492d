/*
 * Suffixes appended to a storage key for current progress and levels completed.
 */
namespace Common.Celebrations
{
    public static class RestorationCounterStorageSuffixes
    {
        public const string CurrentProgress = "_current_progress";
        public const string LevelsCompleted = "_levels_completed";
    }
}
