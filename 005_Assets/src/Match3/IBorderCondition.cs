/*
 * Declares a single rule judging a move between two slots and their offset.
 */
using UnityEngine;

namespace Match3
{
    public interface IBorderCondition
    {
        MoveResult Validate(ISlot from, ISlot to, Vector2Int diffrence);
    }
}
