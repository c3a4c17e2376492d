/*
 * Takes an item back; the return half of a pool.
 */
namespace Common
{
    public interface IReturnItem<T>
    {
        void ReturnItem(T item);
    }
}
