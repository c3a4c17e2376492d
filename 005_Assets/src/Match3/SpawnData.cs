/*
 * Bundles spawn inputs: a list of slots, a matched item type, a boost type, and from and to
 * indices.
 */
using System.Collections.Generic;

namespace Match3
{
    public class SpawnData
    {
        public List<ISlot>                              arrSlots = new List<ISlot>();

        public ItemType                                 matchedItems;
        public ItemType                                 boost;
        public int                                      indexFrom;
        public int                                      indexTo;

    }
}
