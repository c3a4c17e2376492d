using Common;

namespace Match3Museum
{
    /// <summary>
    /// Takes the rewards that the reward settings map to an inventory item.
    /// </summary>
    public class PlayerInventory : IPlayerInventory
    {
        private readonly IRewardSettingsConfig _rewardSettingsConfig;

        public PlayerInventory(IRewardSettingsConfig rewardSettingsConfig)
        {
            _rewardSettingsConfig = rewardSettingsConfig;
        }

        public bool CanAddReward(CurrencyItem currencyItem)
        {
            return _rewardSettingsConfig.GetPlayerInventoryItem(currencyItem.CurrencyType) != PlayerInventoryItem.Undefined;
        }

        public void AddReward(CurrencyItem currencyItem, string source = "")
        {
        }
    }
}
