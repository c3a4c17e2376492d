/*
 * Declares tile locking: a lock query by index and an unlock by MapNames and index.
 */
namespace Match3Museum
{
    public interface IDynamicTiles 
    {
        bool IsTileLocked(int curreIndex);
	    void UnlockTile(MapNames mapName, int index);
    }
}
