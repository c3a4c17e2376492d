/*
 * Searches for a turn as DataHelp, checks whether a boost can be used, and tunes a search for two
 * indices.
 */
using System.Collections.Generic;

namespace Match3
{
    public interface ISearchTurn
    {
        DataHelp Search();

        bool CanUseBoost();

        List<ISlot> TuneSearch(int indexFrom, int indexTo, ItemType type);
    }
}
