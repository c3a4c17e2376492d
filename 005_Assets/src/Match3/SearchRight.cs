/*
 * One lightning search step that looks one column right of a slot, at x plus one. It returns that
 * neighbour only when the helper accepts its indices and the move validator reports Success for a
 * swap between the two slots. In every other case it returns null.
 */
namespace Match3
{
    public class SearchRight : ISearchLightningStep
    {
        private readonly IIndicesHelper       _indicesHelper;
        private readonly IItemMoveValidator   _itemMoveValidator;
        private readonly ISlotsManager        _slotsManager;
        
        public SearchRight(IIndicesHelper indicesHelper, 
                           IItemMoveValidator itemMoveValidator, 
                           ISlotsManager slotsManager)
        {
            _indicesHelper = indicesHelper;
            _itemMoveValidator = itemMoveValidator;
            _slotsManager = slotsManager;
        }

        public ISlot Find(ISlot from)
        {
            var idxRight = from.SlotIndices;
            idxRight.x++;

            // Checking the indices first means GetSlot is only asked for indices the helper
            // accepts as valid.
            if (_indicesHelper.IsValidIndices(idxRight))
            {
                var slotRight = _slotsManager.GetSlot(idxRight);
                // Any result other than Success, not only an outright failure, makes this step
                // return null.
                if (_itemMoveValidator.CanSwap(from, slotRight) == MoveResult.Success)
                {
                    return slotRight;
                }
            }

            return null;
        }
    }
}
