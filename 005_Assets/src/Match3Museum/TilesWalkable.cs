using Common;

namespace Match3Museum
{
    /// <summary>
    /// The walking rule of the map's path solver: a tile is entered unless it is a wall or locked.
    /// </summary>
    public class TilesWalkable : INodeWalkable
    {
        private readonly IDynamicTiles _dynamicTiles;

        public TilesWalkable(IDynamicTiles dynamicTiles)
        {
            _dynamicTiles = dynamicTiles;
        }

        public bool IsWalkable<LogicAtomTile>(int xFrom, int yFrom, int curreIndex, LogicAtomTile tile) where LogicAtomTile : struct
        {
            return !((TypeOfTile)(object)tile).HasFlag(TypeOfTile.wall) && !_dynamicTiles.IsTileLocked(curreIndex);
        }
    }
}
