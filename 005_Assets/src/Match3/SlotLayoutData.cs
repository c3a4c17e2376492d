/*
 * Immutable record of nine background flags for one slot: its own background, one flag for each of
 * the four sides and one for each of the four corners. The constructor sets every flag once, and
 * each flag is read through a matching property.
 */
namespace Match3
{
    /// <summary>
    /// As a struct, default(SlotLayoutData) or a parameterless new leaves all nine flags false.
    /// </summary>
    public struct SlotLayoutData
    {
        /// <summary>
        /// Readonly fields keep each value unchanged after construction, and every copy of the
        /// struct is an independent value.
        /// </summary>
        private readonly bool _backgroundState;
        private readonly bool _leftBackgroundState;
        private readonly bool _rightBackgroundState;
        private readonly bool _topBackgroundState;
        private readonly bool _bottomBackgroundState;
        private readonly bool _leftTopBackgroundState;
        private readonly bool _leftBottomBackgroundState;
        private readonly bool _rightTopBackgroundState;
        private readonly bool _rightBottomBackgroundState;

        /// <summary>
        /// Argument order is centre, left, right, top, bottom, then left-top, left-bottom,
        /// right-top, right-bottom. Since all nine are bool, swapped arguments still compile and
        /// silently give the wrong layout.
        /// </summary>
        public SlotLayoutData(bool backgroundState, bool leftBackgroundState, bool rightBackgroundState, 
            bool topBackgroundState, bool bottomBackgroundState, bool leftTopBackgroundState, bool leftBottomBackgroundState, 
            bool rightTopBackgroundState, bool rightBottomBackgroundState)
        {
            _backgroundState = backgroundState;
            _leftBackgroundState = leftBackgroundState;
            _rightBackgroundState = rightBackgroundState;
            _topBackgroundState = topBackgroundState;
            _bottomBackgroundState = bottomBackgroundState;
            _leftTopBackgroundState = leftTopBackgroundState;
            _leftBottomBackgroundState = leftBottomBackgroundState;
            _rightTopBackgroundState = rightTopBackgroundState;
            _rightBottomBackgroundState = rightBottomBackgroundState;
        }

        public bool BackgroundState => _backgroundState;
        public bool LeftBackgroundState => _leftBackgroundState;

        public bool RightBackgroundState => _rightBackgroundState;

        public bool TopBackgroundState => _topBackgroundState;

        public bool BottomBackgroundState => _bottomBackgroundState;

        public bool LeftTopBackgroundState => _leftTopBackgroundState;

        public bool LeftBottomBackgroundState => _leftBottomBackgroundState;

        public bool RightTopBackgroundState => _rightTopBackgroundState;

        public bool RightBottomBackgroundState => _rightBottomBackgroundState;
    }
}
