/*
 * Holds background overrides that are added and removed, and gives the background to use.
 */
namespace Common.M3Backgrounds
{
    public interface IM3BackgroundsHolder
    {
        void AddBackgroundOverride(M3Background background);

        void RemoveBackgroundOverride(M3Background background);

        M3Background GetBackground();
    }
}
