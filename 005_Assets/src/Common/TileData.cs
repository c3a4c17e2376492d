/*
 * Holds a tile index, which starts at -1, together with a last and an assigned type.
 */
namespace Common
{
    public class TileData
    {
        public int index = -1;
        public TypeOfTile last;
        public TypeOfTile assigned;
    }
}
