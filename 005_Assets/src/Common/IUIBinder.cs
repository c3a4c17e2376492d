using System;
using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// Where views hand their interactive elements; an element is known by its source and id.
    /// </summary>
    public interface IUIBinder<T> where T : struct
    {
        void BindSource(T source, IEventSource eventSource, int id = 0);

        void Release(T source, int id = 0);

        void BindAction(T source, Func<string, string, bool> predicate, Action<int> action, int id, Dictionary<T, int> boundSources);
    }
}
