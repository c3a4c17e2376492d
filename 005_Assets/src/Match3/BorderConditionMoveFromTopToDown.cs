using UnityEngine;

namespace Match3
{
    /// <summary>
    /// Blocks a fall straight down when the source has a bottom wall or the target has a top wall.
    /// </summary>
    public class BorderConditionMoveFromTopToDown : IBorderCondition
    {
        private readonly IBordersManager _bordersManager;

        public BorderConditionMoveFromTopToDown(IBordersManager bordersManager)
        {
            _bordersManager = bordersManager;
        }

        public MoveResult Validate(ISlot from, ISlot to, Vector2Int diffrence)
        {
            if (diffrence.x != 0 || diffrence.y >= 0)
            {
                return MoveResult.Undefined;
            }

            if (_bordersManager.ContainsBorder(from.Index, ItemType.border_bottom))
            {
                return MoveResult.Fail;
            }

            if (_bordersManager.ContainsBorder(to.Index, ItemType.border_top))
            {
                return MoveResult.Fail;
            }

            return MoveResult.Success;
        }
    }
}
