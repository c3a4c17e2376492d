/*
 * Answers board questions around a slot: the runs through an index, a connected area that meets a
 * condition, whether an item would make a run at a position, and the four neighbours of a slot.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Match3
{
    /// <summary>
    /// The horizontal and vertical searches around an index, joined.
    /// </summary>
    public class Match3Search : IMatch3Search
    {
        private readonly ISlotsManager _slotsManager;
        private readonly ICommonLevelConfig _commonConfig;
        private readonly IIndicesHelper _indicesHelper;
        /// <summary>
        /// Horizontal first, then vertical. Both get the same handled dictionary in SearchMatches.
        /// </summary>
        private readonly ISearch[] _searches;

        public Match3Search(ISlotsManager slotsManager, ICommonLevelConfig commonConfig, IIndicesHelper indicesHelper, Common.IPoolManager poolManager)
        {
            _slotsManager = slotsManager;
            _commonConfig = commonConfig;
            _indicesHelper = indicesHelper;
            _searches = new ISearch[] { poolManager.Create<HorizontalSearchMatch>(), poolManager.Create<VerticalSearchMatch>() };
        }

        public List<ISlot> SearchMatches(int indexWhere)
        {
            var result = new List<ISlot>();
            var handled = new Dictionary<int, ISlot>();
            foreach (var search in _searches)
            {
                var matches = search.Search(indexWhere, handled);
                if (matches != null)
                {
                    // The slots of every run found are added, and a slot already in the result is
                    // skipped, so a cross-shaped match lists its centre once.
                    result.AddRange(matches.SelectMany(m => m.Value).Where(s => !result.Contains(s)));
                }
            }
            return result;
        }

        /// <summary>
        /// A depth-first fill from the given slot across side neighbours that meet the condition.
        /// If the start slot fails the condition, the result is empty.
        /// </summary>
        public List<ISlot> SearchWithCondition(ISlot slot, Func<ISlot, bool> condition)
        {
            var result = new List<ISlot>();
            var open = new Stack<ISlot>();
            open.Push(slot);
            while (open.Count > 0)
            {
                var current = open.Pop();
                // A slot can be pushed more than once, so visited slots are skipped here.
                if (result.Contains(current) || !condition(current))
                {
                    continue;
                }
                result.Add(current);
                foreach (var neighbour in SearchNeighborsByCondition(current, condition))
                {
                    open.Push(neighbour);
                }
            }
            return result;
        }

        public bool IsMatches(ItemLayers item, int x, int y, bool fromSpawn)
        {
            // Counts equal items outward on each side and adds 1 for the position itself. For
            // example, with AmountMatches 3, two equal items to the left and none to the right
            // give 2+0+1=3, a match.
            return Count(item.Layer2Item, x, y, 1, 0) + Count(item.Layer2Item, x, y, -1, 0) + 1 >= _commonConfig.AmountMatches
                || Count(item.Layer2Item, x, y, 0, 1) + Count(item.Layer2Item, x, y, 0, -1) + 1 >= _commonConfig.AmountMatches;
        }

        public List<ISlot> SearchNeighborsByCondition(ISlot slot, Func<ISlot, bool> condition)
        {
            // A neighbour off the board has no slot and is dropped.
            return new[] { UnityEngine.Vector2Int.left, UnityEngine.Vector2Int.right, UnityEngine.Vector2Int.up, UnityEngine.Vector2Int.down }
                .Select(d => _slotsManager.GetSlot(slot.SlotIndices + d))
                .Where(s => s != null && condition(s)).ToList();
        }

        private int Count(ItemType type, int x, int y, int dx, int dy)
        {
            var count = 0;
            // Starts one step from (x,y) and walks until the indices leave the board or an item is
            // not a matching item of the same type.
            for (x += dx, y += dy; _indicesHelper.IsValidIndices(x, y); x += dx, y += dy)
            {
                var slot = _slotsManager.GetSlot(_indicesHelper.GetIndex(x, y));
                if (!slot.IsMatchingItem || slot.Layer2Item != type)
                {
                    break;
                }
                count++;
            }
            return count;
        }
    }
}
