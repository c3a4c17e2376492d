/*
 * Nothing beyond IRewardHandler is declared; the interface only distinguishes this handler.
 */
namespace Match3Museum
{
    public interface IPlayerGalleryPicturesRewardHandler : IRewardHandler
    {
    }
}
