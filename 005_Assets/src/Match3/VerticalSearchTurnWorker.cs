/*
 * Finds a hint move down columns. It walks each column by increasing y and counts consecutive
 * slots that pass the search condition and share a Layer2Item. When a pair forms, it tries the
 * configured vertical patterns for a nearby slot of that item that can be swapped into the
 * pattern's target cell. The scan runs inside the Start enumerator and ends by passing the last
 * hint built (pair, source and target), or null, to OnEndWork.
 */
using System.Collections;
using System.Collections.Generic;
using Common;
using UnityEngine;

namespace Match3
{
    public sealed class VerticalSearchTurnWorker : Worker
    {
        private readonly ISlotsManager _slotsManager;
        private readonly ILevelConfig _levelConfig;
        private readonly ICommonLevelConfig _commonConfig;
        private readonly ISearchCondition _searchCondition;
        private readonly IIndicesHelper _indicesHelper;
        private readonly IItemMoveValidator _itemMoveValidator;

        public VerticalSearchTurnWorker(ISlotsManager slotsManager, ILevelConfig levelConfig, ICommonLevelConfig commonConfig,
            IItemsConfig itemsConfig, ISearchCondition searchCondition, IIndicesHelper indicesHelper, IItemMoveValidator itemMoveValidator)
        {
            _slotsManager = slotsManager;
            _levelConfig = levelConfig;
            _commonConfig = commonConfig;
            _searchCondition = searchCondition;
            _indicesHelper = indicesHelper;
            _itemMoveValidator = itemMoveValidator;
        }

        public override bool WaitFinish => false;

        public override IEnumerator Start()
        {
            // The first step of the enumerator yields before any scanning, so the search starts on
            // the second MoveNext.
            yield return null;
            DataHelp result = null;
            ItemType searchItem = ItemType.undefined;
            for (int x = 0; x < _levelConfig.FieldSize.x; x++)
            {
                // The run length restarts for each column, so a pair never spans two columns.
                int currentMatch = 0;
                for (int y = 0; y < _levelConfig.FieldSize.y; y++)
                {
                    int index = _indicesHelper.GetIndex(x, y);
                    ISlot currentSlot = _slotsManager.GetSlot(index);
                    // Slots failing the condition are skipped. A non-null slot without a matching
                    // item also resets searchItem to undefined, so the next matching slot starts a
                    // fresh run at 1.
                    if (_searchCondition.CheckConditions(currentSlot, ref searchItem) == false)
                        continue;

                    if (searchItem != currentSlot.Layer2Item)
                    {
                        searchItem = currentSlot.Layer2Item;
                        currentMatch = 1;
                    }
                    else
                    {
                        currentMatch++;
                        // Exactly two equal neighbours trigger the pattern check. For example, A,A
                        // at y=4,5 in column x reach 2 at y=5, and the offsets below are measured
                        // from (x, 5).
                        if (currentMatch == 2)
                        {
                            bool find = false;
                            ISlot fromObject = null;
                            Vector2Int target = new Vector2Int();
                            var pattern =_commonConfig.PatternVerticalSearch;
                            for (int spatIndex = 0; spatIndex < pattern.Count; spatIndex++)
                            {
                                PatternData spat = pattern[spatIndex];
                                for (int pindex = 0; pindex < spat.pattern.Count; pindex++)
                                {
                                    Vector2Int point = spat.pattern[pindex];
                                    target = spat.target;
                                    Vector2Int searchIndices = point + new Vector2Int(x, y);
                                    // Checking a copy keeps a failing candidate from resetting
                                    // searchItem for the column scan.
                                    ItemType candidateItem = searchItem;
                                    if (_searchCondition.CheckConditions(_slotsManager.GetSlot(searchIndices), ref candidateItem) == false)
                                        continue;
                                    
                                    ISlot slot = _slotsManager.GetSlot(searchIndices);
                        
                                    // A candidate must hold the same item and be swappable with
                                    // the cell at the target offset. With point (1,1) and target
                                    // (0,1), a pair ending at (2,5) tests (3,6) against (2,6).
                                    if (slot.Layer2Item == searchItem && _itemMoveValidator.CanSwap(slot, _slotsManager.GetSlot(target + new Vector2Int(x, y))) == MoveResult.Success)
                                    {
                                        fromObject = slot;
                                        find = true;
                                        // Setting spatIndex past the end and breaking leaves both
                                        // loops at the first accepted candidate.
                                        spatIndex = pattern.Count;
                                        break;
                                    }
                                }
                            }

                            if (find)
                            {
                                result = new DataHelp();
                                result.from = fromObject;
                                ISlot s = _slotsManager.GetSlot(new Vector2Int(x, y));
                                result.matching.Add(s);
                                // The second matching slot is the one just before the current cell
                                // in the column. y is decreased here, so the next line adds 1
                                // back.
                                s = _slotsManager.GetSlot(new Vector2Int(x, y -= 1));
                                result.matching.Add(s);
                                // to is the same target cell that passed CanSwap, taken from the
                                // row where the pair ended.
                                s = _slotsManager.GetSlot(target + new Vector2Int(x, y + 1));
                                result.to = s;
                            }
                            else
                            {
                                // With no move found, the count restarts at 0, so the next check
                                // in this run comes only after two more equal items.
                                currentMatch = 0;
                            }
                        }
                    }
                }

            }
            // result is null when no pattern matched anywhere on the field.
            OnEndWork(new EventArgsGeneric<object>(result));
        }
    }
}
