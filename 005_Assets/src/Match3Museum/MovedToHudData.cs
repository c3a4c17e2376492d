/*
 * Pairs a slot with an optional overriding item description; the constructor sets both once and
 * they are exposed read-only.
 */
namespace Match3Museum
{
    public class MovedToHudData
    {
        private Match3.ISlot _slot;
        private Match3.ItemDescription? _overridedItem;

        public MovedToHudData(Match3.ISlot slot, Match3.ItemDescription? overridedItem)
        {
            _slot = slot;
            _overridedItem = overridedItem;
        }

        public Match3.ISlot Slot => _slot;

        public Match3.ItemDescription? OverridedItem => _overridedItem;
    }
}
