/*
 * Holds the line-based match search; subclasses choose the direction through GetNextSlot and
 * GetPrevSlot. Search grows a line outward from one changed slot in both directions and returns it
 * once it reaches the configured minimum, recording its slots in the caller's handled map.
 * PreliminarySearch and PostSearch support a full scan instead: the first groups consecutive slots
 * into runs per item type, and the second keeps only the runs long enough to count.
 */
using System.Collections.Generic;

namespace Match3
{
    public abstract class SearchMatch : ISearch
    {
        private readonly ISlotsManager _slotsManager;
        private readonly ISearchCondition _searchCondition;
        private readonly ICommonLevelConfig _commonConfig;

        protected SearchMatch(ISlotsManager slotsManager, ISearchCondition searchCondition, ICommonLevelConfig commonConfig)
        {
            _slotsManager = slotsManager;
            _searchCondition = searchCondition;
            _commonConfig = commonConfig;
        }

        /// <summary>
        /// Each returns the slot one step forward or back along the search line from a flat slot
        /// index.
        /// </summary>
        public abstract ISlot GetNextSlot(int index);
        public abstract ISlot GetPrevSlot(int index);

        public virtual Dictionary<ItemType, List<ISlot>> Search(int indexWhereChanged, Dictionary<int, ISlot> handled)
        {
            ISlot slot = _slotsManager.GetSlot(indexWhereChanged);
            // Only a slot holding a matching item can start a search.
            if (slot == null || slot.IsMatchingItem == false)
                return null;

            ItemType type = slot.Layer2Item;
            int indexNext = indexWhereChanged;
            int indexPrev = indexWhereChanged;
            List<ISlot> values = new List<ISlot>();
            ItemType searchType = ItemType.undefined;

            // Walks forward while slots pass the condition and hold the start slot's item; the
            // first failing or differing slot stops the walk.
            while (true)
            {
                ISlot nextSlot = GetNextSlot(indexNext);
                if (_searchCondition.CheckConditions(nextSlot, ref searchType))
                {
                    indexNext = nextSlot.Index;
                    ItemType nextIcon = nextSlot.Layer2Item;
                    if (nextIcon == type)
                    {
                        values.Add(nextSlot);
                        continue;
                    }
                }

                break;
            }

            // Walks backward the same way. The comparison uses type, while searchType is only the
            // variable CheckConditions may reset.
            while (true)
            {
                ISlot prevSlot = GetPrevSlot(indexPrev);
                if (_searchCondition.CheckConditions(prevSlot, ref searchType))
                {
                    indexPrev = prevSlot.Index;
                    ItemType prevIcon = prevSlot.Layer2Item;
                    if (prevIcon == type)
                    {
                        values.Add(prevSlot);
                        continue;
                    }
                }

                break;
            }

            // The +1 counts the start slot, which is not in values yet. With AmountMatches 3, one
            // equal neighbour on each side gives 2 + 1 >= 3.
            if (values.Count + 1 >= _commonConfig.AmountMatches)
            {
                values.Add(slot);
                Dictionary<ItemType, List<ISlot>> matches = new Dictionary<ItemType, List<ISlot>>
                {
                    { slot.Layer2Item, values }
                };
                
                // Each slot of the match is added to handled once. Slots already present are
                // skipped, so overlapping searches do not hit Dictionary.Add's duplicate-key
                // exception.
                for (int i = 0; i < values.Count; i++)
                {
                    ISlot match = values[i];
                    if (handled.ContainsKey(match.Index) == false)
                    {
                        handled.Add(match.Index, match);    
                    }
                }
                return matches;
            }

            // Null, not an empty dictionary, means the line is too short.
            return null;
        }

        protected bool PreliminarySearch(int startIndex, ref ItemType searchType, Dictionary<ItemType, List<List<ISlot>>> tmpDic)
        {
            ISlot slot = _slotsManager.GetSlot(startIndex);
            if (_searchCondition.CheckConditions(slot, ref searchType))
            {
                // A type change opens a new run. Because a failing non-null slot resets searchType
                // to undefined, a gap also forces a new run even when the item is the same.
                if (searchType != slot.Layer2Item)
                {
                    searchType = slot.Layer2Item;
                    if (tmpDic.ContainsKey(searchType) == false)
                    {
                        tmpDic[slot.Layer2Item] = new List<List<ISlot>>();
                    }
                    
                    tmpDic[searchType].Add(new List<ISlot>());
                }

                // The slot joins the newest run of its type.
                tmpDic[searchType][tmpDic[searchType].Count - 1].Add(slot);
                return true;
            }

            return false;
        }

        protected Dictionary<ItemType, List<List<ISlot>>> PostSearch(Dictionary<ItemType, List<List<ISlot>>> tmpDic)
        {
            Dictionary<ItemType, List<List<ISlot>>> matchesDic = new Dictionary<ItemType, List<List<ISlot>>>();
            foreach (var list in tmpDic)
            {
                // Iterating backwards keeps indices valid while short runs are removed. The lists
                // in tmpDic are changed in place and end up shared with the result.
                for (int i = list.Value.Count - 1; i >= 0 ; i--)
                {
                    if (list.Value[i].Count < _commonConfig.AmountMatches)
                    {
                        list.Value.RemoveAt(i);
                    }
                }
                    
                if (list.Value.Count > 0)
                {
                    matchesDic[list.Key] = list.Value;
                }
            }

            // Callers get null rather than an empty dictionary when no run is long enough.
            if (matchesDic.Count == 0)
            {
                matchesDic = null;
            }
            return matchesDic;
        }
    }
}
