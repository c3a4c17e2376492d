/*
 * Returns an objective's position by id, in world space unless another Space is passed.
 */
using UnityEngine;

namespace Match3
{
    public interface IObjectivePositionsHelper
    {
        Vector3 GetObjectivePosition(int id, Space space = Space.World);
    }
}
