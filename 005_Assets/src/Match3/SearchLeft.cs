/*
 * One lightning search step that looks one column left of a slot, at x minus one. It returns that
 * neighbour only when the helper accepts its indices and the move validator reports Success for a
 * swap between the two slots. In every other case it returns null.
 */
namespace Match3
{
    public class SearchLeft : ISearchLightningStep
    {
        private readonly IIndicesHelper       _indicesHelper;
        private readonly IItemMoveValidator   _itemMoveValidator;
        private readonly ISlotsManager        _slotsManager;
        
        public SearchLeft(IIndicesHelper indicesHelper, 
                          IItemMoveValidator itemMoveValidator, 
                          ISlotsManager slotsManager)
        {
            _indicesHelper = indicesHelper;
            _itemMoveValidator = itemMoveValidator;
            _slotsManager = slotsManager;
        }

        public ISlot Find(ISlot from)
        {
            var idxLeft = from.SlotIndices;
            idxLeft.x--;

            // Checking the indices first means GetSlot is only asked for indices the helper
            // accepts as valid.
            if (_indicesHelper.IsValidIndices(idxLeft))
            {
                var slotLeft = _slotsManager.GetSlot(idxLeft);
                // Any result other than Success, not only an outright failure, makes this step
                // return null.
                if (_itemMoveValidator.CanSwap(from, slotLeft) == MoveResult.Success)
                {
                    return slotLeft;
                }
            }

            return null;
        }
    }
}
