/*
 * Wraps a pooled match searcher and answers match queries over the level field. The constructor
 * takes a Match3Search from the pool manager, and every query goes through it. One IsMatches
 * overload passes a candidate item and position straight through. The other checks whether the
 * slots found at an index reach the configured match length. FindAll scans every cell and collects
 * each non-empty result.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Match3
{
    public class Match3SearchHelper : IMatch3SearchHelper
    {
        private IMatch3Search               _search;
        private readonly Common.IPoolManager _poolManager;
        private readonly ILevelConfig       _levelConfig;
        private readonly ICommonLevelConfig _commonConfig;

        public Match3SearchHelper(Common.IPoolManager poolManager, ILevelConfig levelConfig, ICommonLevelConfig commonConfig)
        {
            _poolManager = poolManager;
            _levelConfig = levelConfig;
            _commonConfig = commonConfig;
            _search = _poolManager.Create<Match3Search>();
        }


        #region Match3SearchHelper

        public bool IsMatches(ItemLayers item, int x, int y, bool fromSpawn)
        {
            return _search.IsMatches(item, x, y, fromSpawn);
        }

        public bool IsMatches(int index)
        {
            List<ISlot> slots = _search.SearchMatches(index);
            // A null result counts as no match; with AmountMatches 3, two slots returns false.
            return slots != null && slots.Count >= _commonConfig.AmountMatches;
        }

        public List<List<ISlot>> FindAll()
        {
            List<List<ISlot>> allMatches = new List<List<ISlot>>();

            int index = 0;
            for (int x = 0; x < _levelConfig.FieldSize.x; x++)
            {
                for (int y = 0; y < _levelConfig.FieldSize.y; y++)
                {
                    index = HelpersUtils.GetIndex(x, y, _levelConfig.FieldSize.x, _levelConfig.FieldSize.y);

                    var list = _search.SearchMatches(index);
                    // Any non-empty list is kept here, even one shorter than AmountMatches, unlike
                    // the check in IsMatches(int).
                    if(list != null && list.Count > 0)
                    {
                        allMatches.Add(list);
                    }
                }
            }

            return allMatches;
        }

        #endregion
    }
}
