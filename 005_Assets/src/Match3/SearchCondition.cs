
/*
 * Decides whether a slot takes part in match searches: it must be non-null and hold a matching
 * item.
 */
namespace Match3
{
    public class SearchCondition : ISearchCondition
    {
        private readonly IItemsConfig _itemsConfig;

        public SearchCondition(IItemsConfig itemsConfig)
        {
            _itemsConfig = itemsConfig;
        }

        public bool CheckConditions(ISlot slot, ref ItemType searchType)
        {
            if (slot == null)
            {
                return false;
            }

            if (slot.IsMatchingItem)
            {
                return true;
            }

            // A non-null slot without a matching item clears the caller's tracked type, which ends
            // its current run. A null slot leaves the type unchanged.
            searchType = ItemType.undefined;
            return false;
        }
    }
}
