/*
 * Gives SearchMatch its vertical direction: neighbours are one field width apart in the flat slot
 * index. For example, with width 8, index 10 has next 18 and prev 2.
 */
namespace Match3
{
    public class VerticalSearchMatch : SearchMatch
    {
        private readonly ISlotsManager _slotsManager;
        private readonly ILevelConfig _levelConfig;

        public VerticalSearchMatch(ISlotsManager slotsManager, ILevelConfig levelConfig, ICommonLevelConfig commonConfig,
            IItemsConfig itemsConfig, ISearchCondition searchCondition) : base (slotsManager, searchCondition, commonConfig)
        {
            _slotsManager = slotsManager;
            _levelConfig = levelConfig;
        }

        public override ISlot GetNextSlot(int index)
        {
            // Adding a full row width reaches the same column one row on, for slots numbered row
            // by row.
            index += _levelConfig.FieldSize.x;
            return _slotsManager.GetSlot(index);
        }

        public override ISlot GetPrevSlot(int index)
        {
            index -= _levelConfig.FieldSize.x;
            return _slotsManager.GetSlot(index);
        }      
    }
}
