/*
 * Handles rewards whose currency is marked `InteractiveRewardHandler` by unlocking an interactive
 * object's improvement. The currency type maps to an object name through the reward settings, the
 * name maps to interactive data, and the first improvement of type `Restoration` is bought through
 * the objects controller.
 */
using System;
using System.Linq;
using Assets.External.Match3.scripts._api.Celebrations;
using Common;

namespace Match3Museum
{
    public class PlayerInteractiveRewardHandler : IPlayerInteractiveRewardHandler, IRewardHandler
    {
        private readonly IInteractivesConfig _interactivesConfig;
        private readonly IInteractiveObjectsController _interactiveObjectsController;
        private readonly IRewardSettingsConfig _rewardSettingsConfig;
        private readonly ICurrencyConfig _currencyConfig;

        public PlayerInteractiveRewardHandler(IInteractivesConfig interactivesConfig, IInteractiveObjectsController interactiveObjectsController, IRewardSettingsConfig rewardSettingsConfig, ICurrencyConfig currencyConfig)
        {
            _interactivesConfig = interactivesConfig;
            _interactiveObjectsController = interactiveObjectsController;
            _rewardSettingsConfig = rewardSettingsConfig;
            _currencyConfig = currencyConfig;
        }

        /// <summary>
        /// The reward system calls this to decide whether this handler takes the item. It compares
        /// the currency's configured `CheckType`.
        /// </summary>
        public bool CanAddReward(CurrencyItem currencyItem)
        {
            var currencyDescription = _currencyConfig.GetCurrencyDescription(currencyItem.CurrencyType.Type);
            return currencyDescription.CheckType == CurrencyCheckType.InteractiveRewardHandler;
        }

        /// <summary>
        /// Repeats the check so that direct calls cannot act on a currency of another kind.
        /// </summary>
        public void AddReward(CurrencyItem currencyItem, string source = "")
        {
            if (!CanAddReward(currencyItem))
            {
                return;
            }

            var interactiveObjectName = _rewardSettingsConfig.GetInteractiveObjectName(currencyItem.CurrencyType);
            // `NoneCustomization` marks a currency type with no linked interactive object, so
            // nothing is bought.
            if (interactiveObjectName !=  InteractiveObjectsNames.NoneCustomization)
            {
                var interactiveData = _interactivesConfig.GetDataByName(interactiveObjectName);
                if (interactiveData != null)
                {
                    // Only the first `Restoration` improvement is used. `IndexOf` turns it into
                    // the position that `Buy` expects, for example 2 if it is the third entry.
                    var improvement = interactiveData.Improvements.FirstOrDefault(t => t.CelebrationType == CelebrationType.Restoration);
                    if (improvement != null)
                    {
                        _interactiveObjectsController.Buy(interactiveData.nameInteractive, interactiveData.Improvements.IndexOf(improvement), true);
                    }
                }
            }
        }
    }
}
