using Common;

namespace Match3Museum
{
    /// <summary>
    /// An item bought with the game's currencies: its price and what it gives.
    /// </summary>
    public interface ISoftItem
    {
        SoftItemSku Sku { get; }
        CurrencyItem Price { get; }
        CurrencyPack Rewards { get; }
        string ItemName { get; }
        string ItemType { get; }
    }
}
