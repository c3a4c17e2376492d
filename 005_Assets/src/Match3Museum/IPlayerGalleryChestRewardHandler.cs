/*
 * Adds no members to IRewardHandler; the type only names this handler.
 */
namespace Match3Museum
{
    public interface IPlayerGalleryChestRewardHandler : IRewardHandler
    {
    }
}
