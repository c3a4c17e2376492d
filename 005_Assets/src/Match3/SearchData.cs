/*
 * Remembers the last search: from and to indices, both -1 until set, and the slots found per item
 * type keyed by int.
 */
using System.Collections.Generic;

namespace Match3
{
    public class SearchData
    {

        public int                                                              lastIndexFrom = -1;
        public int                                                              lastIndexTo = -1;

        public Dictionary<ItemType, Dictionary<int, ISlot>>                     lastSearchResult = new Dictionary<ItemType, Dictionary<int, ISlot>>();
    }
}
