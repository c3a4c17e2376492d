/*
 * Provides an outline sprite for a field cell given the field size, and an Initialize step.
 */
using UnityEngine;

namespace Match3
{
    public interface IOutlineManager
    {
        Sprite GetOutline(int x, int y, Vector2Int fieldSize);
        void Initialize();
    }
}
