/*
 * Reached only through IRewardHandler's members; it declares none of its own.
 */
namespace Match3Museum
{
    public interface IPlayerInventory : IRewardHandler
    {
    }
}
