/*
 * Declares no members; implementing types are tagged by it alone.
 */
namespace Match3Museum
{
    public interface IPlayerRewardManager
    {
    }
}
