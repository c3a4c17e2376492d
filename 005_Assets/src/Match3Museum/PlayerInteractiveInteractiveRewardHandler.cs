/*
 * Grants a currency reward by buying the restoration improvement of an interactive object, but
 * only for currencies whose description is marked for this handler. CanAddReward asks the currency
 * config for that mark. AddReward repeats the check, maps the currency type to an interactive
 * object name through the reward settings, looks up that object's data and buys its first
 * Restoration improvement through the objects controller. If any link is missing, it returns
 * without doing anything.
 */
using Assets.External.Match3.scripts._api.Celebrations;
using Common;
using System.Linq;

namespace Match3Museum
{
    public class PlayerInteractiveInteractiveRewardHandler : IPlayerInteractiveRewardHandler, IRewardHandler
    {
        private readonly IInteractivesConfig _interactivesConfig;
        private readonly IInteractiveObjectsController _interactiveObjectsController;
        private readonly IRewardSettingsConfig _rewardSettingsConfig;
        private readonly ICurrencyConfig _currencyConfig;

        public PlayerInteractiveInteractiveRewardHandler(IInteractivesConfig interactivesConfig, 
            IInteractiveObjectsController interactiveObjectsController,
            IRewardSettingsConfig rewardSettingsConfig, 
            ICurrencyConfig currencyConfig)
        {
            _interactivesConfig = interactivesConfig;
            _interactiveObjectsController = interactiveObjectsController;
            _rewardSettingsConfig = rewardSettingsConfig;
            _currencyConfig = currencyConfig;
        }

        public bool CanAddReward(CurrencyItem currencyItem)
        {
            // The description is looked up by the inner Type, while the reward settings lookup in
            // AddReward takes the whole CurrencyType.
            var currencyDescription = _currencyConfig.GetCurrencyDescription(currencyItem.CurrencyType.Type);
            return currencyDescription.CheckType == CurrencyCheckType.InteractiveRewardHandler;
        }

        public void AddReward(CurrencyItem currencyItem, string source = "")
        {
            // Callers that skip CanAddReward still cannot act on currencies of another check type.
            if (!CanAddReward(currencyItem))
                return;
            
            var interactiveObject = _rewardSettingsConfig.GetInteractiveObjectName(currencyItem.CurrencyType);
            if (interactiveObject != InteractiveObjectsNames.None)
            {
                var interactiveData = _interactivesConfig.GetDataByName(interactiveObject);
                if (interactiveData != null)
                {
                    // Only the first Restoration improvement is used, and Buy receives that item's
                    // position in Improvements, not the item itself.
                    var item = interactiveData.Improvements.FirstOrDefault(t => t.CelebrationType == CelebrationType.Restoration);
                    if(item != null)
                        _interactiveObjectsController.Buy(interactiveData.nameInteractive, interactiveData.Improvements.IndexOf(item), true);
                }
            }
        }
    }
}
