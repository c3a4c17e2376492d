/*
 * Holds a single field: an item type for layer 2.
 */
namespace Match3
{
    public class ItemLayers
    {
        public ItemType Layer2Item;
    }
}
