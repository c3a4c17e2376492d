/*
 * Becomes satisfied when the player cannot buy anything more from one celebration's purchasable
 * items. The condition looks for an item that is available, not yet bought and affordable with the
 * wallet. It is re-evaluated here when a PurchasableItemBought event arrives.
 */
using Assets.External.Match3.scripts._impl.CelebrationsManager;
using Assets.scripts.Common.PurchasableItems;
using Common;
using Match3Museum;
using System;
using System.Linq;

namespace Assets.scripts.Common.Scenarios.Global.Conditions.FlowchartConditions
{
    public class CanNotAffordCelebrationPurchaseCondition : ScenarioCondition
    {
        private readonly IPurchasableItemsAggregator _purchasableItemsAggregator;
        private readonly IPlayerWallet _playerWallet;
        private readonly CelebrationTypeInfo _celebrationTypeInfo;

        public CanNotAffordCelebrationPurchaseCondition(IPurchasableItemsAggregator purchasableItemsAggregator,
            IPlayerWallet playerWallet,
            CelebrationTypeInfo celebrationTypeInfo)
        {
            _purchasableItemsAggregator = purchasableItemsAggregator;
            _playerWallet = playerWallet;
            _celebrationTypeInfo = celebrationTypeInfo;
        }

        public override void StartListen()
        {
            _purchasableItemsAggregator.PurchasableItemBought += HandlePurchasableItemBought;
            base.StartListen();
        }

        private void HandlePurchasableItemBought(object sender, EventArgs e)
        {
            CheckExecuteStatus();
        }

        public override void StopListen()
        {
            base.StopListen();
            _purchasableItemsAggregator.PurchasableItemBought -= HandlePurchasableItemBought;
        }

        protected override void CheckExecuteStatus()
        {
            var purchasableItems = _purchasableItemsAggregator.GetPurchasableItems(_celebrationTypeInfo);
            // True when no item passes all three tests. For example, one available, unbought item
            // whose price the wallet can spend makes this false. After that item is bought, or if
            // the wallet cannot cover it, the result is true. An empty item list gives true.
            CanExecute = !purchasableItems.Any(p => p.IsAvailableForPurchase && !p.IsBought && _playerWallet.CanSpend(new CurrencyPack(p.Price)));
        }
    }
}
