/// <summary>
/// Key of a kind and an owner id, e.g. the idle-animation timer of one entity. Compare keys with
/// ComplexKeyComparer to avoid boxing.
/// </summary>
public struct ComplexKey<T> where T : struct
{
    public readonly T type;
    public readonly int id;

    public ComplexKey(T type, int id)
    {
        this.type = type;
        this.id = id;
    }
}
