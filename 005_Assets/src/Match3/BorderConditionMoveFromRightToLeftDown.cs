/*
 * Judges diagonal falls down and to the left against the walls held by the borders manager; any
 * other direction gives Undefined.
 */
using UnityEngine;

namespace Match3
{
    /// <summary>
    /// A fall down and to the left passes either the slot at the left or the slot below; it is
    /// blocked only when walls close both ways.
    /// </summary>
    public class BorderConditionMoveFromRightToLeftDown : IBorderCondition
    {
        private readonly IBordersManager _bordersManager;
        private readonly ISlotsManager _slotsManager;

        public BorderConditionMoveFromRightToLeftDown(IBordersManager bordersManager, ISlotsManager slotsManager)
        {
            _bordersManager = bordersManager;
            _slotsManager = slotsManager;
        }

        public MoveResult Validate(ISlot from, ISlot to, Vector2Int diffrence)
        {
            // Only x < 0 with y < 0 is judged, e.g. a difference of (-1,-1); a lower y is the row
            // below.
            if (diffrence.x >= 0 || diffrence.y >= 0)
            {
                return MoveResult.Undefined;
            }

            // The two corner slots share a row or column with each end: from (3,5) to (2,4), left
            // is (2,5) and below is (3,4).
            ISlot left = _slotsManager.GetSlot(new Vector2Int(to.SlotIndices.x, from.SlotIndices.y));
            ISlot below = _slotsManager.GetSlot(new Vector2Int(from.SlotIndices.x, to.SlotIndices.y));

            // The path through the left slot crosses from's left side, left's right side, left's
            // bottom and to's top; a wall on any of them closes it.
            bool throughLeft = !_bordersManager.ContainsBorder(from.Index, ItemType.border_left) && !_bordersManager.ContainsBorder(left.Index, ItemType.border_right)
                && !_bordersManager.ContainsBorder(left.Index, ItemType.border_bottom) && !_bordersManager.ContainsBorder(to.Index, ItemType.border_top);

            // The path through the slot below crosses from's bottom, below's top, below's left
            // side and to's right side.
            bool throughBelow = !_bordersManager.ContainsBorder(from.Index, ItemType.border_bottom) && !_bordersManager.ContainsBorder(below.Index, ItemType.border_top)
                && !_bordersManager.ContainsBorder(below.Index, ItemType.border_left) && !_bordersManager.ContainsBorder(to.Index, ItemType.border_right);

            // Success when either path is open; Fail only when both are closed.
            return throughLeft || throughBelow ? MoveResult.Success : MoveResult.Fail;
        }
    }
}
