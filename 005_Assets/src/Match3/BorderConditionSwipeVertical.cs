/*
 * Judges swaps between vertically adjacent slots by checking the two facing sides for walls; any
 * other direction gives Undefined.
 */
using UnityEngine;

namespace Match3
{
    /// <summary>
    /// Blocks a vertical swap when a wall lies between the two slots, on either of them.
    /// </summary>
    public class BorderConditionSwipeVertical : IBorderCondition
    {
        private readonly IBordersManager _bordersManager;

        public BorderConditionSwipeVertical(IBordersManager bordersManager)
        {
            _bordersManager = bordersManager;
        }

        public MoveResult Validate(ISlot from, ISlot to, Vector2Int diffrence)
        {
            // Only a purely vertical difference is judged: x must be 0 and y must be nonzero.
            if (diffrence.x != 0 || diffrence.y == 0)
            {
                return MoveResult.Undefined;
            }

            // A positive y means the target lies above the source, e.g. a difference of (0,1).
            bool upward = diffrence.y > 0;

            // Moving up, the shared edge is from's top and to's bottom; moving down, it is from's
            // bottom and to's top. A wall on either side fails the swap.
            if (_bordersManager.ContainsBorder(from.Index, upward ? ItemType.border_top : ItemType.border_bottom))
            {
                return MoveResult.Fail;
            }

            if (_bordersManager.ContainsBorder(to.Index, upward ? ItemType.border_bottom : ItemType.border_top))
            {
                return MoveResult.Fail;
            }

            return MoveResult.Success;
        }
    }
}
