/*
 * Sorts a list passed by ref, so the caller's variable may be replaced.
 */
using System.Collections.Generic;

namespace Common.Scenarios.Global.Sorting
{
    public interface ISorter<T>
    {
        void Sort(ref List<T> scenarios);
    }
}
