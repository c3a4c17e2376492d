using Common;

namespace Match3Museum
{
    /// <summary>
    /// Buys the soft items of the config with the wallet's currencies.
    /// </summary>
    public interface ISoftItemsManager
    {
        bool CanBuyItem(SoftItemSku sku, CurrencyItem price);
        void BuySoftItem(SoftItemSku sku, SoftItemMetadata metadata, SoftItemUserData userData, bool isSaveNeeded);
    }
}
