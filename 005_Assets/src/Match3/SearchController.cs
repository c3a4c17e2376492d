/*
 * Search controller that allows every move: IsWalkable returns true for any position and tile.
 */
using Common;
using UnityEngine;

namespace Match3
{
    public class SearchController : ISearchController, INodeWalkable
    {
        public int PositionIndex { get; set; }

        public bool IsWalkable<LogicAtomTile>(int xFrom, int yFrom, int curreIndex, LogicAtomTile tile) where LogicAtomTile : struct
        {
            return true;
        }
    }
}
