/*
 * Checks whether an item type matches at x, y, and handles matches between two indices.
 */
namespace Match3
{
    public interface IMatchingSearchEngine
    {
        bool IsMatches(ItemType tp, int x, int y);

        void HandleMatches(int from, int to);
    }
}
