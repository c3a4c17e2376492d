/*
 * Declares a handler that is called with an IItem that has been destroyed.
 */
namespace Match3
{
    public interface IItemDestroyHelper
    {
        void HandleDestroyedItem(IItem item);
    }
}
