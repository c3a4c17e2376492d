using Common;

namespace Match3Museum
{
    /// <summary>
    /// A purchase spends the item's price (or the custom price it is given) and adds the item's
    /// rewards, so they take the wallet's reward route.
    /// </summary>
    public class SoftItemsManager : ISoftItemsManager
    {
        private readonly ISoftItemsConfig _softItemsConfig;
        private readonly IPlayerWallet _playerWallet;

        public SoftItemsManager(ISoftItemsConfig softItemsConfig, IPlayerWallet playerWallet)
        {
            _softItemsConfig = softItemsConfig;
            _playerWallet = playerWallet;
        }

        public bool CanBuyItem(SoftItemSku sku, CurrencyItem price)
        {
            return _softItemsConfig.GetSoftItemBySku(sku) != null && _playerWallet.CanSpend(CurrencyPack.FromItem(price));
        }

        public void BuySoftItem(SoftItemSku sku, SoftItemMetadata metadata, SoftItemUserData userData, bool isSaveNeeded)
        {
            var item = _softItemsConfig.GetSoftItemBySku(sku);
            var price = CurrencyPack.FromItem(userData.CustomPrice ?? item.Price);
            if (!_playerWallet.CanSpend(price))
            {
                return;
            }
            _playerWallet.Spend(price, new CurrencyDiffMetaData(metadata.Source), isSaveNeeded);
            _playerWallet.Add(item.Rewards, new CurrencyDiffMetaData(metadata.Source), isSaveNeeded);
        }
    }
}
