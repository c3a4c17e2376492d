/*
 * Carries out a player's swap in two phases, linked by the swap behaviour's AllItemMoveDone event.
 * ProcessSwap checks that both slots exist, are edge neighbours and pass the move validator, then
 * locks input, stores the pair and exchanges the items. When the animation ends, HandleSwapDone
 * first offers the swap to the lightning handler, then looks for runs at either slot, and with
 * none it swaps back. _slotFrom, _slotTo and _swappingBack are the state shared between the two
 * phases.
 */
using System;
using System.Collections.Generic;
using Common;
using UnityEngine;

namespace Match3
{
    /// <summary>
    /// Swaps two neighbouring items; a swap that makes a run counts as a turn and goes to the
    /// matching, as does a lightning's swap, which strikes; any other is swapped back.
    /// </summary>
    public class SwapItemsManager : ISwapItemsManager
    {
        private readonly ISlotsManager _slotsManager;
        private readonly IItemMoveValidator _itemMoveValidator;
        private readonly IMatch3SearchHelper _searchHelper;
        private readonly IMatchingHandler _matchingHandler;
        private readonly IFieldManager _fieldManager;
        private readonly IInputManager _inputManager;
        /// <summary>
        /// Created and subscribed once, so every swap and every swap-back reports through
        /// HandleSwapDone.
        /// </summary>
        private readonly IItemMoveBehaviour _swapBehaviour;
        private readonly ILightningHandler _lightningHandler;
        private ISlot _slotFrom;
        private ISlot _slotTo;
        /// <summary>
        /// Tells the completion handler that the animation that just finished was the undo, not a
        /// new swap.
        /// </summary>
        private bool _swappingBack;

        public event EventHandler CountTurnsChanged;
        public event EventHandler BeforeSwap;
        public event EventHandler<EventArgsGeneric<int, int>> AfterSwap;

        public SwapItemsManager(ISlotsManager slotsManager, IItemMoveValidator itemMoveValidator, IMatch3SearchHelper searchHelper, IMatchingHandler matchingHandler,
            IFieldManager fieldManager, IInputManager inputManager, IPoolManager poolManager, ILightningHandler lightningHandler)
        {
            _lightningHandler = lightningHandler;
            _slotsManager = slotsManager;
            _itemMoveValidator = itemMoveValidator;
            _searchHelper = searchHelper;
            _matchingHandler = matchingHandler;
            _fieldManager = fieldManager;
            _inputManager = inputManager;
            _swapBehaviour = poolManager.Create<ItemsSwapBehaviour>();
            _swapBehaviour.AllItemMoveDone += HandleSwapDone;
        }

        public void ProcessSwap(int indexFrom, int indexTo)
        {
            var slotFrom = _slotsManager.GetSlot(indexFrom);
            var slotTo = _slotsManager.GetSlot(indexTo);
            // A Manhattan distance of exactly 1 allows only edge neighbours: (2,3) to (3,3)
            // passes, while (2,3) to (3,4) gives 2 and is rejected.
            if (slotFrom == null || slotTo == null || Mathf.Abs(slotFrom.SlotIndices.x - slotTo.SlotIndices.x) + Mathf.Abs(slotFrom.SlotIndices.y - slotTo.SlotIndices.y) != 1
                || _itemMoveValidator.CanSwap(slotFrom, slotTo) != MoveResult.Success)
            {
                return;
            }
            // Locked before any animation, so no second swap can overwrite the stored pair
            // mid-move. This class unlocks input only after a swap-back completes.
            _inputManager.LockInput();
            _fieldManager.LastMovedState = true;
            BeforeSwap?.Invoke(this, EventArgs.Empty);
            _slotFrom = slotFrom;
            _slotTo = slotTo;
            Swap();
        }

        private void Swap()
        {
            // Item references are exchanged before the move calls, so each slot animates its new
            // item toward itself. Calling Swap again with the same pair undoes it.
            var item = _slotFrom.Item;
            _slotFrom.Item = _slotTo.Item;
            _slotTo.Item = item;
            _fieldManager.MoveItem(_slotFrom, _swapBehaviour);
            _fieldManager.MoveItem(_slotTo, _swapBehaviour);
        }

        private void HandleSwapDone(object sender, EventArgs e)
        {
            if (_swappingBack)
            {
                _swappingBack = false;
                _inputManager.UnLockInput();
                _fieldManager.LastMovedState = false;
                return;
            }
            // Checked before the run test, so a lightning swap counts as a turn even without a run
            // and never reaches the matching handler. The types are read after the exchange, so
            // each reflects the item now in that slot.
            if (_lightningHandler.HandleLightning(_slotFrom.Index, _slotTo.Index, _slotFrom.Layer2Item, _slotTo.Layer2Item, new List<SlotDamageData>()))
            {
                CountTurnsChanged?.Invoke(this, EventArgs.Empty);
                AfterSwap?.Invoke(this, new EventArgsGeneric<int, int>(_slotFrom.Index, _slotTo.Index));
                return;
            }
            // A run at either end is enough. With none at both, the swap is refused and animated
            // back, and no turn is counted.
            if (!_searchHelper.IsMatches(_slotFrom.Index) && !_searchHelper.IsMatches(_slotTo.Index))
            {
                _swappingBack = true;
                Swap();
                return;
            }
            // The turn count and AfterSwap are raised before matching begins, with the indices in
            // their original from/to order.
            CountTurnsChanged?.Invoke(this, EventArgs.Empty);
            AfterSwap?.Invoke(this, new EventArgsGeneric<int, int>(_slotFrom.Index, _slotTo.Index));
            _matchingHandler.Handle(_slotFrom.Index, _slotTo.Index, true);
        }
    }
}
