/*
 * Finds a hint move along rows. It walks each row from left to right and counts consecutive slots
 * that pass the search condition and hold the same Layer2Item. When a pair forms, it tries the
 * configured horizontal patterns to find a nearby slot of that item that can be swapped into the
 * pattern's target cell. The scan runs inside the Start enumerator, and the last hint built (the
 * pair, source and target slots), or null, is passed to OnEndWork at the end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Common;
using UnityEngine;

namespace Match3
{
    public sealed class HorizontalSearchTurnWorker : Worker
    {
        public event EventHandler<EventArgsGeneric<object>> EndWork;

        private readonly ISlotsManager _slotsManager;
        private readonly ILevelConfig _levelConfig;
        private readonly ICommonLevelConfig _commonConfig;
        private readonly ISearchCondition _searchCondition;
        private readonly IIndicesHelper _indicesHelper;
        private readonly IItemMoveValidator _itemMoveValidator;

        public HorizontalSearchTurnWorker(ISlotsManager slotsManager, ILevelConfig levelConfig, ICommonLevelConfig commonConfig,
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
            // The first step of the enumerator yields before any scanning, so the search starts
            // only on the second MoveNext.
            yield return null;
            DataHelp result = null;
            ItemType searchItem = ItemType.undefined;
            for (int y = 0; y < _levelConfig.FieldSize.y; y++)
            {
                // The run length restarts for each row, so a pair never spans two rows.
                int currentMatch = 0;
                for (int x = 0; x < _levelConfig.FieldSize.x; x++)
                {
                    int index = _indicesHelper.GetIndex(x, y);
                    ISlot currentSlot = _slotsManager.GetSlot(index);
                    // Slots that fail the condition are skipped. For a non-null slot without a
                    // matching item, CheckConditions also sets searchItem to undefined, so the
                    // next matching slot starts a new run at 1.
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
                        // Exactly two equal neighbours trigger the pattern check. For example,
                        // items A,A at x=1,2 reach a count of 2 at x=2, and the pattern offsets
                        // below are then taken relative to (2, y).
                        if (currentMatch == 2)
                        {
                            bool find = false;
                            ISlot fromObject = null;
                            Vector2Int target = new Vector2Int();
                            var pattern = _commonConfig.PatternHorisontalSearch;
                            for (int spatIndex = 0; spatIndex < pattern.Count; spatIndex++)
                            {
                                PatternData spat = pattern[spatIndex];
                                for (int pindex = 0; pindex < spat.pattern.Count; pindex++)
                                {
                                    Vector2Int point = spat.pattern[pindex];
                                    target = spat.target;
                                    
                                    Vector2Int searchIndices = point + new Vector2Int(x, y);
                                    // A copy is passed so that a failing check on the candidate
                                    // cannot reset searchItem for the row scan.
                                    ItemType candidateItem = searchItem;
                                    if (_searchCondition.CheckConditions(_slotsManager.GetSlot(searchIndices), ref candidateItem) == false)
                                        continue;
                                    
                                    ISlot slot = _slotsManager.GetSlot(searchIndices);
                                    // A candidate counts only if it holds the same item and the
                                    // validator accepts swapping it with the cell at the target
                                    // offset. With point (1,1) and target (1,0), a pair ending at
                                    // x=2 tests slot (3, y+1) against (3, y).
                                    if (slot.Layer2Item == searchItem && _itemMoveValidator.CanSwap(slot, _slotsManager.GetSlot(target + new Vector2Int(x, y))) == MoveResult.Success)
                                    {
                                        fromObject = slot;
                                        find = true;
                                        // Pushing spatIndex past the end together with the break
                                        // leaves both loops at the first accepted candidate, in
                                        // pattern order.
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
                                // The second matching slot is the one left of the current cell. x
                                // is decreased here, so the next line adds 1 to get back to the
                                // current column.
                                s = _slotsManager.GetSlot(new Vector2Int(x -= 1, y));
                                result.matching.Add(s);
                                // to is the same target cell that passed CanSwap, computed from
                                // the column where the pair ended.
                                s = _slotsManager.GetSlot(target + new Vector2Int(x + 1, y));
                                result.to = s;
                            }
                            else
                            {
                                // With no move found, the count restarts at 0, so within the same
                                // run another check happens only after two more equal items.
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
