/*
 * Extends INodeWalkable with a settable PositionIndex for the search controller.
 */
using Common;

namespace Match3
{
    public interface ISearchController : INodeWalkable
    {
        int PositionIndex { get; set; }
    }
}
