/*
 * An enum with one value, undefined, equal to zero.
 */
namespace Match3
{
    public enum ItemState
    {
        undefined = 0
    }
}
