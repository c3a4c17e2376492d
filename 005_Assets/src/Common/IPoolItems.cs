/*
 * A single pool: take, return, check for items, and free.
 */
namespace Common
{
    public interface IPoolItems<T>
    {
        T GetItem();

        void ReturnItem(T item);

        void Free();

        bool HasItems();
    }
}
