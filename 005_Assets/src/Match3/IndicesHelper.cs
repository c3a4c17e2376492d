/*
 * Converts between screen positions, 2D slot coordinates and flat indices on a Match3 field whose
 * width and height come from the level config. Flat indices are row-major, so index = x + y *
 * width. Screen-to-slot conversion uses world-space slot sizes and a field offset cached in
 * fields. These are recomputed only when the slot position calculator raises Changed, so until
 * that first event the defaults of 1 are used.
 */
using System;
using Common;
using UnityEngine;

namespace Match3
{
    public sealed class IndicesHelper : IIndicesHelper
    {
        private readonly ICommonLevelConfig _commonLevelConfig;
        private readonly ILevelConfig _levelConfig;
        private readonly ICameraConfig _cameraConfig;
        private readonly IOrthoCameraSize _orthoCameraSize;
        private readonly ISlotPositionCalculate _slotPositionCalculate;

        private float _slotHalfWidth = 1f;
        private float _slotHalfHeight = 1f;
        private float _slotPaddingX = 1f;
        private float _slotPaddingY = 1f;
        private Vector2 _offsetPixelsPerUnit = Vector2.one;

        public IndicesHelper(
            ICommonLevelConfig commonLevelConfig,
            ILevelConfig levelConfig,
            ICameraConfig cameraConfig,
            IOrthoCameraSize orthoCameraSize,
            ISlotPositionCalculate slotPositionCalculate)
        {
            _commonLevelConfig = commonLevelConfig;
            _levelConfig = levelConfig;
            _cameraConfig = cameraConfig;
            _orthoCameraSize = orthoCameraSize;
            _slotPositionCalculate = slotPositionCalculate;
            // Nothing calls Calculate in the constructor, so the cached sizes are refreshed only
            // through this event.
            _slotPositionCalculate.Changed += OnChanged;
        }

        public int GetIndicesFromPosition(Vector3 position, out Vector2Int indices)
        {
            // Adding half the screen size means the input is measured from the screen centre, so
            // (0,0) maps to the centre pixel.
            position = Camera.main.ScreenToWorldPoint(position + new Vector3(Screen.width, Screen.height, 0f) / 2f);
            // Subtracting the negated half field size adds FieldSize/2, moving the origin from the
            // field centre to its lower-left corner.
            var offsetPosition = ((Vector2) position) - _offsetPixelsPerUnit;
            // With slot 100px, padding 10px and 100 pixels per unit: half width 0.5, pitch 1.1. An
            // offset of 1.7 gives (1.7+0.5)/1.1-0.5 = 1.5, which is column 1. The int cast
            // truncates toward zero, so values between -1 and 0 also become column 0.
            var x = (offsetPosition.x + _slotHalfWidth) / _slotPaddingX - 0.5f;
            var y = (offsetPosition.y + _slotHalfHeight) / _slotPaddingY - 0.5f;
            indices = default;
            // On failure, -1 is returned and indices stays (0,0).
            if (!IsValidIndices((int)x, (int)y)) {
                return -1;
            }

            indices.x = (int)x;
            indices.y = (int)y;
            var result = HelpersUtils.GetIndex(indices.x, indices.y, _levelConfig.FieldSize.x, _levelConfig.FieldSize.y);
            return result;
        }

        public bool IsValidIndices(Vector2Int indices)
            => IsValidIndices(indices.x, indices.y);

        public int GetIndex(int x, int y)
        {
            // Unlike IsValidIndices, out-of-range input throws here instead of returning false.
            if (x < 0 || x >= _levelConfig.FieldSize.x || y < 0 || y >= _levelConfig.FieldSize.y) {
                throw new UnityException($"Invalid indices {x} {y} {_levelConfig.FieldSize}");
            }

            return x + y * _levelConfig.FieldSize.x;
        }

        public Vector2Int GetIndices(int index)
        {
            if (index < 0 || index >= _levelConfig.Length) {
                throw new UnityException($"Invalid index {index} {_levelConfig.Length}");
            }

            // With a width of 8, index 19 gives x = 19 % 8 = 3 and y = 19 / 8 = 2.
            return new Vector2Int
            {
                    x = index % _levelConfig.FieldSize.x,
                    y = index / _levelConfig.FieldSize.x
            };
        }

        public bool IsValidIndices(int x, int y) => x >= 0 && x < _levelConfig.FieldSize.x && y >= 0 && y < _levelConfig.FieldSize.y;

        public bool IsValidIndex(int index) => index >= 0 && index < _levelConfig.Length;

        private void Calculate()
        {
            _offsetPixelsPerUnit = -_slotPositionCalculate.FieldSize / 2f;
            // Slot sizes and padding are in pixels. Dividing by PixelsPerUnit puts them in the
            // same world units as the camera point.
            _slotHalfWidth = _commonLevelConfig.SlotSize.x * 0.5f / _cameraConfig.PixelsPerUnit;
            _slotHalfHeight = _commonLevelConfig.SlotSize.y * 0.5f / _cameraConfig.PixelsPerUnit;
            _slotPaddingX = (_commonLevelConfig.SlotSize.x + _commonLevelConfig.Padding.x) / _cameraConfig.PixelsPerUnit;
            _slotPaddingY = (_commonLevelConfig.SlotSize.y + _commonLevelConfig.Padding.y) / _cameraConfig.PixelsPerUnit;
        }

        private void OnChanged(object sender, EventArgs e)
        {
            Calculate();
        }
    }
}
