/*
 * Maps positions to grid indices, converts between flat indices and x, y pairs, and checks both
 * forms for validity.
 */
using UnityEngine;

namespace Match3
{
    public interface IIndicesHelper
    {
        int GetIndicesFromPosition(Vector3 position, out Vector2Int indices);

        int GetIndex(int x, int y);

        Vector2Int GetIndices(int index);

        bool IsValidIndices(int x, int y);

        bool IsValidIndices(Vector2Int indices);

        bool IsValidIndex(int index);
    }
}
