/*
 * Declares a source that returns an ItemType from each GetItem call.
 */
namespace Match3
{
    public interface IItemsGenerator
    {
        ItemType GetItem();
    }
}
