/*
 * Treats two ComplexKey values as equal when both id and type match. The hash combines the two
 * hashes with XOR.
 */
using System.Collections.Generic;

public class ComplexKeyComparer<T> : IEqualityComparer<ComplexKey<T>> where T:struct
{
    public bool Equals(ComplexKey<T> x, ComplexKey<T> y)
    {
        return x.id == y.id && EqualityComparer<T>.Default.Equals(x.type, y.type);
    }

    public int GetHashCode(ComplexKey<T> obj)
    {
        return obj.id.GetHashCode() ^ obj.type.GetHashCode();
    }
}
