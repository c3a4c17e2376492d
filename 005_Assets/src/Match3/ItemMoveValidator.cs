/*
 * Checks moves and swaps against the slots' contents first, and hands only the cases that pass to
 * the borders manager.
 */
namespace Match3
{
    public class ItemMoveValidator : IItemMoveValidator
    {
        private readonly IBordersManager _bordersManager;

        public ItemMoveValidator(IBordersManager bordersManager)
        {
            _bordersManager = bordersManager;
        }

        /// <summary>
        /// A move needs an item in from and an empty to; otherwise it fails without consulting the
        /// borders.
        /// </summary>
        public MoveResult CanMove(ISlot from, ISlot to, bool isTeleport = false)
        {
            return from.Item != null && to.Item == null ? _bordersManager.CanMove(from, to) : MoveResult.Fail;
        }

        /// <summary>
        /// Each slot must hold a matching item or a lightning, so a lightning can be swapped with
        /// an item or with another lightning.
        /// </summary>
        public MoveResult CanSwap(ISlot slotFrom, ISlot slotTo)
        {
            return (slotFrom.IsMatchingItem || slotFrom.Layer2Item == ItemType.lightning) && (slotTo.IsMatchingItem || slotTo.Layer2Item == ItemType.lightning)
                ? _bordersManager.CanSwap(slotFrom, slotTo) : MoveResult.Fail;
        }
    }
}
