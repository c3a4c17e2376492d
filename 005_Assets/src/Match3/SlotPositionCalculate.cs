/*
 * Converts grid indices to world positions. Calculate must run first: it derives the per-cell step
 * as slot size plus padding in pixels, divided by pixels per unit, and the total field size, then
 * notifies Changed listeners.
 */
using System;
using Common;
using UnityEngine;

namespace Match3
{
    /// <summary>
    /// Places the field's slots in world units, the field centred on the origin, (0, 0) at the
    /// bottom left.
    /// </summary>
    public class SlotPositionCalculate : ISlotPositionCalculate
    {
        private readonly ICommonLevelConfig _commonLevelConfig;
        private readonly ILevelConfig _levelConfig;
        private readonly ICameraConfig _cameraConfig;
        private Vector2 _step;

        public event EventHandler Changed;

        public SlotPositionCalculate(ICommonLevelConfig commonLevelConfig, ILevelConfig levelConfig, ICameraConfig cameraConfig)
        {
            _commonLevelConfig = commonLevelConfig;
            _levelConfig = levelConfig;
            _cameraConfig = cameraConfig;
        }

        public Vector2 FieldSize { get; private set; }

        public void Calculate()
        {
            // For example, SlotSize 100 and Padding 10 at 100 pixels per unit give a 1.1-unit
            // step.
            _step = (_commonLevelConfig.SlotSize + _commonLevelConfig.Padding) / _cameraConfig.PixelsPerUnit;
            FieldSize = new Vector2(_step.x * _levelConfig.FieldSize.x, _step.y * _levelConfig.FieldSize.y);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public Vector3 GetPosition(Vector2Int indices)
        {
            // Adds half a step to reach the cell centre and subtracts half the field to centre the
            // board. With a 1.1 step and 8 columns, column 0 sits at 0.55 - 4.4 = -3.85.
            return new Vector3((indices.x + 0.5f) * _step.x - FieldSize.x / 2f, (indices.y + 0.5f) * _step.y - FieldSize.y / 2f, 0f);
        }
    }
}
