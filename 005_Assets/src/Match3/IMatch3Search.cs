/*
 * Searches for matches from an index and for slots or neighbours that meet a condition, and tests
 * whether item layers match at x, y with a fromSpawn flag.
 */
using System;
using System.Collections.Generic;

namespace Match3
{
    public interface IMatch3Search
    {
        List<ISlot> SearchMatches(int indexWhere);

        List<ISlot> SearchWithCondition(ISlot slot, Func<ISlot, bool> condition);

        bool IsMatches(ItemLayers item, int x, int y, bool fromSpawn);

        List<ISlot> SearchNeighborsByCondition(ISlot slot, Func<ISlot, bool> condition);
    }
}
