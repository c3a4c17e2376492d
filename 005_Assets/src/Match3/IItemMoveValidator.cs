/*
 * Reports, as a MoveResult, whether an item may move or swap between two slots.
 */
namespace Match3
{
    public interface IItemMoveValidator
    {
        MoveResult CanMove(ISlot from, ISlot to, bool isTeleport = false);

        MoveResult CanSwap(ISlot slotFrom, ISlot slotTo);
    }
}
