/*
 * One lightning search step that looks one row down from a slot, at y minus one. It returns that
 * neighbour only when the helper accepts its indices and the move validator reports Success for a
 * swap between the two slots. In every other case it returns null.
 */
namespace Match3
{
    public class SearchDown : ISearchLightningStep
    {
        private readonly IIndicesHelper      _indicesHelper;
        private readonly IItemMoveValidator  _itemMoveValidator;
        private readonly ISlotsManager        _slotsManager;

        public SearchDown(IIndicesHelper indicesHelper, 
                          IItemMoveValidator itemMoveValidator, 
                          ISlotsManager slotsManager) 
        {
            _indicesHelper = indicesHelper;
            _itemMoveValidator = itemMoveValidator;
            _slotsManager = slotsManager;
        }

        public ISlot Find(ISlot from)
        {
            var idxDown = from.SlotIndices;
            idxDown.y--;

            // Checking the indices first means GetSlot is only asked for indices the helper
            // accepts as valid.
            if (_indicesHelper.IsValidIndices(idxDown))
            {
                var slotDown = _slotsManager.GetSlot(idxDown);
                // A neighbour that exists but fails validation is treated the same as no neighbour
                // at all.
                if (_itemMoveValidator.CanSwap(from, slotDown) == MoveResult.Success)
                {
                    return slotDown;
                }
            }

            return null;
        }
    }
}
