/*
 * Marker subtype of IRewardHandler; it adds no members of its own.
 */
namespace Match3Museum
{
    public interface ISpinRewardHandler : IRewardHandler
    {
    }
}
