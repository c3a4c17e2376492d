/*
 * A value type that carries the item type a gift accumulates.
 */
namespace Match3Museum
{
    public struct ItemGift
    {
        public Match3.ItemType AccumulatedItemsType { get; private set; }
        /// <summary>
        /// A default struct has type 0, so it reads as empty too.
        /// </summary>
        public bool IsEmpty => AccumulatedItemsType == 0 || AccumulatedItemsType == Match3.ItemType.unknown;

        public ItemGift(Match3.ItemType accumulatedItemsType) : this()
        {
            AccumulatedItemsType = accumulatedItemsType;
        }
    }
}
