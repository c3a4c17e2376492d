/*
 * Finds a slot from a start slot using v1, v2, a yShift and two MoveResult conditions, and reports
 * a teleport through out.
 */
using System;
using UnityEngine;

namespace Match3
{
    public interface IPathFinding
    {
        ISlot Find(ISlot from, int v1, int v2, int yShift, Func<ISlot, ISlot, bool, MoveResult> conditionbool, Func<ISlot, ISlot, MoveResult> forceFindCondition, out bool isTeleport);
    }
}
