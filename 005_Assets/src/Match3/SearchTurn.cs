/*
 * Finds a suggested move by running a worker's coroutine to its end inside one call, and answers
 * two board questions: is a boost on the field, and which cells a move would line up. Search gets
 * a fresh worker from the subclass's CreateWorker and subscribes to EndWork before starting it. It
 * then steps the enumerator without yielding to any frame loop, so the result is whatever object
 * the worker's EndWork carried. CanUseBoost and TuneSearch read the board through the slots
 * manager, and TuneSearch also reads the configured run length.
 */
using System.Collections.Generic;
using System.Linq;
using Common;

namespace Match3
{
    /// <summary>
    /// Finds a move with the scan of its worker, run through at once.
    /// </summary>
    public abstract class SearchTurn : ISearchTurn
    {
        private readonly ISlotsManager _slotsManager;
        private readonly ICommonLevelConfig _commonConfig;

        protected SearchTurn(ISlotsManager slotsManager, ICommonLevelConfig commonConfig)
        {
            _slotsManager = slotsManager;
            _commonConfig = commonConfig;
        }

        protected abstract Worker CreateWorker();

        public DataHelp Search()
        {
            DataHelp result = null;
            var worker = CreateWorker();
            // Subscribed before Start so an EndWork raised while the enumerator is stepped is
            // caught. If several are raised the last wins, and if none is raised the result stays
            // null.
            worker.EndWork += (sender, e) => result = (DataHelp)e.SomeObject;
            var scan = worker.Start();
            // Yielded values, waits included, are ignored, so the whole scan runs synchronously
            // within this call.
            while (scan.MoveNext())
            {
            }
            return result;
        }

        public bool CanUseBoost()
        {
            // True when at least one slot holds a lightning or an item typed from bomb_01 to
            // bomb_04 inclusive. Because && binds tighter than ||, the range test forms a single
            // term.
            return _slotsManager.GetAllSlots(s => s.Layer2Item == ItemType.lightning || s.Layer2Item >= ItemType.bomb_01 && s.Layer2Item <= ItemType.bomb_04).Count > 0;
        }

        /// <summary>
        /// The slots in line with indexTo that hold type, when the item moved there from indexFrom
        /// makes a run with them.
        /// </summary>
        public List<ISlot> TuneSearch(int indexFrom, int indexTo, ItemType type)
        {
            var result = new List<ISlot>();
            var to = _slotsManager.GetSlot(indexTo);
            foreach (var axis in new[] { UnityEngine.Vector2Int.right, UnityEngine.Vector2Int.up })
            {
                // Collects same-type neighbours in both directions along the axis from the
                // destination. The moved item itself is not in the list, hence the + 1 below.
                var line = Line(to, axis, indexFrom, type).Concat(Line(to, -axis, indexFrom, type)).ToList();
                // With AmountMatches 3, two matching cells left of indexTo and none to the right
                // give 2 + 1 = 3, so both are added, while a single neighbour gives 2 and that
                // axis is dropped. Axes are tested separately, so a cross shape adds both arms.
                if (line.Count + 1 >= _commonConfig.AmountMatches)
                {
                    result.AddRange(line);
                }
            }
            return result;
        }

        private IEnumerable<ISlot> Line(ISlot start, UnityEngine.Vector2Int step, int skipIndex, ItemType type)
        {
            // Walks outward until the board edge (GetSlot returns null), a non-matchable item, a
            // different type, or the cell the item comes from. That cell is excluded because it
            // will no longer hold the moved item once the move is made.
            for (var slot = _slotsManager.GetSlot(start.SlotIndices + step); slot != null && slot.Index != skipIndex && slot.IsMatchingItem && slot.Layer2Item == type; slot = _slotsManager.GetSlot(slot.SlotIndices + step))
            {
                yield return slot;
            }
        }
    }
}
