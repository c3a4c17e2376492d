/*
 * Reshuffles the board when the turn finder reports neither a hint nor a true Result. The items in
 * matchable slots are randomly re-dealt among those same slots until the search helper finds no
 * standing run and the finder finds a move, or 100 attempts pass. Only item references change
 * inside the loop; afterwards each slot's item is animated into place with a drop behaviour
 * created once in the constructor.
 */
using System.Linq;
using Common;

namespace Match3
{
    /// <summary>
    /// With no move left and no boost to use, deals the board's items out again until no run
    /// stands and a move exists.
    /// </summary>
    public class ShufflesHandler : IShufflesHandler
    {
        /// <summary>
        /// Caps the loop; if no deal passes both tests, the last random deal is kept anyway.
        /// </summary>
        private const int MaxAttempts = 100;

        private readonly ITurnFinder _turnFinder;
        private readonly ISlotsManager _slotsManager;
        private readonly IMatch3SearchHelper _searchHelper;
        private readonly IFieldManager _fieldManager;
        private readonly IItemMoveBehaviour _moveBehaviour;

        public ShufflesHandler(ITurnFinder turnFinder, ISlotsManager slotsManager, IMatch3SearchHelper searchHelper, IFieldManager fieldManager, IPoolManager poolManager)
        {
            _turnFinder = turnFinder;
            _slotsManager = slotsManager;
            _searchHelper = searchHelper;
            _fieldManager = fieldManager;
            _moveBehaviour = poolManager.Create<ItemDropBehaviour>();
        }

        public void Handle()
        {
            var moves = _turnFinder.FindMoves();
            // A hint or a true Result means something can still be done, so nothing is shuffled.
            if (moves.DataHelp != null || moves.Result)
            {
                return;
            }
            var slots = _slotsManager.GetAllSlots(s => s.IsMatchingItem);
            var items = slots.Select(s => s.Item).ToList();
            for (var attempt = 0; attempt < MaxAttempts; attempt++)
            {
                // Ordering by a fresh random key per item gives a random permutation. Only
                // matchable slots take part, so slots holding other types, or nothing, stay
                // untouched.
                var shuffled = items.OrderBy(i => UnityEngine.Random.value).ToList();
                for (var i = 0; i < slots.Count; i++)
                {
                    slots[i].Item = shuffled[i];
                }
                if (_searchHelper.FindAll().Count == 0 && _turnFinder.FindMoves().DataHelp != null)
                {
                    break;
                }
            }
            // Runs once after the loop, so visuals move straight to the final arrangement, even
            // when the cap was hit.
            foreach (var slot in slots)
            {
                _fieldManager.MoveItem(slot, _moveBehaviour);
            }
        }
    }
}
