/*
 * Applies a list of sorters in turn to one shared list reference.
 */
using System.Collections.Generic;

namespace Common.Scenarios.Global.Sorting
{
    public class SortingAggregator<T> : ISorter<T>
    {
        private readonly List<ISorter<T>> _sorters;

        public SortingAggregator(List<ISorter<T>> sorters)
        {
            _sorters = sorters;
        }

        public void Sort(ref List<T> scenarios)
        {
            foreach (var sorter in _sorters)
            {
                // Sorters run in list order on the same ref. A sorter that replaces the list, as
                // the priority sorter does, hands its result to the next sorter.
                sorter.Sort(ref scenarios);
            }
        }
    }
}
