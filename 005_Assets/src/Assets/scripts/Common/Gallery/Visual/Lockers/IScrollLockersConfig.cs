/*
 * Looks up LockScrollInfo for a ScrollLockerTypes value.
 */
namespace Assets.scripts.Common.Gallery.Visual.Lockers
{
    public interface IScrollLockersConfig
    {
        LockScrollInfo GetLockScrollInfoByType(ScrollLockerTypes type);
    }
}
