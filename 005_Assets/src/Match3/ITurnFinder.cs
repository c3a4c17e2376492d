/*
 * Declares finding the available moves and checking whether a boost may be used.
 */
namespace Match3
{
    public interface ITurnFinder
    {
        MovesFound FindMoves();
        bool CanUseBoost();
    }
}
