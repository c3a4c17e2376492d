/*
 * Extension method that reports whether a sequence is null or has no elements.
 */
using System.Collections.Generic;
using System.Linq;

public static class IEnumerableUtils
{
    public static bool IsNullOrEmpty<T>(this IEnumerable<T> enumerable)
    {
        if (enumerable == null) return true;

        // Collections answer from Count without starting an enumeration.
        var collection = enumerable as ICollection<T>;
        if (collection != null) return collection.Count < 1;

        return !enumerable.Any();
    }
}
