/*
 * Plain holder that pairs a slot with an item type, both public fields.
 */
namespace Match3
{
    public sealed class SpawnItemData
    {
        public ISlot slot;
        public ItemType itemType;
    }
}
