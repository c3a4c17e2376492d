/*
 * Mirror of the left-to-right check, for swaps toward lower x. A zero or positive x difference
 * yields Undefined, and otherwise alive borders on the crossed edge fail the swap.
 */
using UnityEngine;

namespace Match3
{
    public class BorderConditionSwypeRightToLeft : IBorderCondition
    {
        private readonly IBordersManager _bordersManager;
        private readonly ISlotsManager _slotsManager;

        public BorderConditionSwypeRightToLeft(IBordersManager bordersManager, ISlotsManager slotsManager)
        {
            _bordersManager = bordersManager;
            _slotsManager = slotsManager;
        }

        public MoveResult Validate(ISlot from, ISlot to, Vector2Int diffrence)
        {
            if (diffrence.x >= 0)
            {
                return MoveResult.Undefined;
            }

            // Here the target lies to the left, so its right border and the source's left border
            // are on the crossed edge; for example, from (3,1) to (2,1) gives a difference of
            // (-1,0).
            bool check = _bordersManager.ContainsBorder(to.Index, ItemType.border_right);

            if (check)
            {
                return MoveResult.Fail;
            }

            check = _bordersManager.ContainsBorder(from.Index, ItemType.border_left);

            if (check)
            {
                return MoveResult.Fail;
            }

            return MoveResult.Success;
        }
    }
}
