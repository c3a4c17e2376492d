/*
 * Returns one of four fixed item types, chosen uniformly at random.
 */
using Common;
using UnityEngine;

namespace Match3
{
    public class ItemsGenerator : IItemsGenerator
    {
        ItemType[] items = new ItemType[] { ItemType.item_01, ItemType.item_02, ItemType.item_03, ItemType.item_04 };

        public ItemType GetItem()
        {
            // Integer Range excludes the upper bound, so r is 0 to 3.
            int r = UnityEngine.Random.Range(0, items.Length);
            return items[r];
        }
    }
}
