/*
 * Decides whether a tile of any struct type is walkable from a given cell and index.
 */
namespace Common
{
    public interface INodeWalkable
    {
        bool IsWalkable<LogicAtomTile>(int xFrom,
            int yFrom,
            int curreIndex,
            LogicAtomTile tile)
            where LogicAtomTile : struct;
    }
}
