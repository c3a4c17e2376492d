/*
 * Finds horizontal neighbours of a slot for match searching. A linear slot index is converted to
 * x/y indices, x is shifted by one, and the slot at that position is returned. Positions outside
 * the grid give null, which ends the search in that direction.
 */
namespace Match3
{
    using UnityEngine;

    public sealed class HorizontalSearchMatch : SearchMatch
    {
        public HorizontalSearchMatch(ISlotsManager slotsManager,
            ILevelConfig levelConfig,
            ICommonLevelConfig commonConfig,
            IItemsConfig itemsConfig,
            ISearchCondition searchCondition, IIndicesHelper indicesHelper)
            : base(slotsManager, searchCondition, commonConfig)
        {
            _slotsManager = slotsManager;
            _indicesHelper = indicesHelper;
        }

        public override ISlot GetNextSlot(int index)
        {
            var indices = _indicesHelper.GetIndices(index);
            // For example, the slot at (3, y) yields (4, y). On the last column that position is
            // invalid, so null is returned.
            indices.x++;

            return _indicesHelper.IsValidIndices(indices) ? _slotsManager.GetSlot(indices) : null;
        }

        public override ISlot GetPrevSlot(int index)
        {
            var indices = _indicesHelper.GetIndices(index);
            // On the first column, x becomes -1, which fails validation and returns null.
            indices.x--;

            return _indicesHelper.IsValidIndices(indices) ? _slotsManager.GetSlot(indices) : null;
        }

        private readonly ISlotsManager _slotsManager;

        private readonly IIndicesHelper _indicesHelper;
    }
}
