/*
 * Declares what holds a level's walls over the slots and decides whether moves and swaps between
 * slots pass them.
 */
using System.Collections.Generic;

namespace Match3
{
    public interface IBordersManager
    {
        void Initialize(List<Border> data, ISlotsManager slotsManager);

        MoveResult CanMove(ISlot from, ISlot to);

        MoveResult CanSwap(ISlot from, ISlot to);

        bool ContainsBorder(int indexSlot, ItemType border);
    }
}
