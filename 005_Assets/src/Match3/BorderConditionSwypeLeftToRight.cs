/*
 * Decides whether a border blocks a swap toward higher x. It answers only when the x difference is
 * positive and returns Undefined otherwise, so the caller can try its next condition.
 */
using UnityEngine;

namespace Match3
{
    public class BorderConditionSwypeLeftToRight : IBorderCondition
    {
        private readonly IBordersManager _bordersManager;
        private readonly ISlotsManager _slotsManager;

        public BorderConditionSwypeLeftToRight(IBordersManager bordersManager, ISlotsManager slotsManager)
        {
            _bordersManager = bordersManager;
            _slotsManager = slotsManager;
        }

        public MoveResult Validate(ISlot from, ISlot to, Vector2Int diffrence)
        {
            if (diffrence.x <= 0)
            {
                return MoveResult.Undefined;
            }

            // The source's right border and the target's left border sit on the same crossed edge,
            // so an alive border on either side fails the swap; for example, from (2,3) to (3,3)
            // gives a difference of (1,0).
            bool check = _bordersManager.ContainsBorder(from.Index, ItemType.border_right);

            if (check)
            {
                return MoveResult.Fail;
            }

            check = _bordersManager.ContainsBorder(to.Index, ItemType.border_left);

            if (check)
            {
                return MoveResult.Fail;
            }

            return MoveResult.Success;
        }
    }
}
