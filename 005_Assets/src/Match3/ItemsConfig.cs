/*
 * An implementation of IItemsConfig with no members.
 */
namespace Match3
{
    public class ItemsConfig : IItemsConfig
    {
    }
}
