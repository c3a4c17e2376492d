/*
 * Tests for matches at a position or an index, and returns all matches as lists of slots.
 */
using System.Collections.Generic;

namespace Match3
{
    public interface IMatch3SearchHelper
    {
        bool IsMatches(ItemLayers item, int x, int y, bool fromSpawn);

        bool IsMatches(int index);

        List<List<ISlot>> FindAll();
    }
}
