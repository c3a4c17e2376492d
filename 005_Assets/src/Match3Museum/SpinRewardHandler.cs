/*
 * Reward handler that claims currency configured with the `Spins` check type.
 */
using Common;
using UnityEngine;

namespace Match3Museum
{
    public class SpinRewardHandler : ISpinRewardHandler, IRewardHandler
    {
        private readonly ICurrencyConfig _currencyConfig;
        
        public SpinRewardHandler(ICurrencyConfig currencyConfig)
        {
            _currencyConfig = currencyConfig;
        }
        
        public void AddReward(CurrencyItem currencyItem, string source = "")
        {
            if (!CanAddReward(currencyItem))
            {
                return;
            }
        }

        /// <summary>
        /// Returns true only for currencies whose configured `CheckType` is `Spins`.
        /// </summary>
        public bool CanAddReward(CurrencyItem currencyItem)
        {
            var currencyDescription = _currencyConfig.GetCurrencyDescription(currencyItem.CurrencyType.Type);
            return currencyDescription.CheckType == CurrencyCheckType.Spins;
        }
    }
}
