namespace Match3
{
    public class ItemMoveValidator : IItemMoveValidator
    {
        public MoveResult CanMove(ISlot from, ISlot to, bool isTeleport = false)
        {
            return from.Item != null && to.Item == null ? MoveResult.Success : MoveResult.Fail;
        }

        public MoveResult CanSwap(ISlot slotFrom, ISlot slotTo)
        {
            return slotFrom.IsMatchingItem && slotTo.IsMatchingItem ? MoveResult.Success : MoveResult.Fail;
        }
    }
}
