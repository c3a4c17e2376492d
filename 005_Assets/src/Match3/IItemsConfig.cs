/*
 * Declares an empty interface with no members, which ItemsConfig implements.
 */
namespace Match3
{
    public interface IItemsConfig
    {
    }
}
