/*
 * Holds search state grouped by item type: slots keyed by int, plus four per-type slot lists named
 * for vertical and horizontal from and to directions.
 */
using System.Collections.Generic;

namespace Match3
{
    public class MatchSearchData
    {
        /// <summary>
        /// Inner dictionary keys are ints, so each key holds one slot per type.
        /// </summary>
        public Dictionary<ItemType, Dictionary<int, ISlot>> totalSearch = new Dictionary<ItemType, Dictionary<int, ISlot>>();

        //indexes
        public Dictionary<ItemType, List<ISlot>> searchIndexFromVertical = new Dictionary<ItemType, List<ISlot>>();
        public Dictionary<ItemType, List<ISlot>> searchIndexToVertical = new Dictionary<ItemType, List<ISlot>>();
        public Dictionary<ItemType, List<ISlot>> searchIndexFromHorizontal = new Dictionary<ItemType, List<ISlot>>();
        public Dictionary<ItemType, List<ISlot>> searchIndexToHorizontal = new Dictionary<ItemType, List<ISlot>>();
    }
}
