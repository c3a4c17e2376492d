/*
 * Declares the calculation of slot positions from grid indices and a field size, with Changed
 * announcing a change.
 */
using System;
using UnityEngine;

namespace Match3
{
    public interface ISlotPositionCalculate
    {
        event EventHandler Changed;

        Vector2 FieldSize { get; }

        void Calculate();

        Vector3 GetPosition(Vector2Int indices);
    }
}
