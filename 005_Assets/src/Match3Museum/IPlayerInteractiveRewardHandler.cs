/*
 * Inherits IRewardHandler unchanged, giving this handler its own type to resolve.
 */
namespace Match3Museum
{
    public interface IPlayerInteractiveRewardHandler : IRewardHandler
    {
    }
}
