/*
 * A purchasable shop entry, identified by ID with a float InitialPrice.
 */
namespace Match3Museum
{
    public interface IShopItem
    {
        string ID { get; }
        float InitialPrice { get; }
    }
}
