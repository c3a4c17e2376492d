/*
 * Binds the buy and currency buttons. A buy click takes the first item that can be bought and is
 * not yet bought, then spends its price from the wallet. When the wallet cannot pay, it opens the
 * add-currency window instead. A completed purchase is passed to the purchasable-items aggregator
 * with the same metadata used for the spend.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.External.Match3.scripts._api.Celebrations;
using Assets.scripts.Common.PurchasableItems;
using Assets.scripts.Common.States;
using Common;

namespace Match3Museum
{
    /// <summary>
    /// An event's window: buys the event's item on sale with the event's currency, or opens the
    /// window adding that currency when there is not enough of it.
    /// </summary>
    public abstract class BaseCelebrationWindowController : Window
    {
        private readonly IPlayerWallet _playerWallet;
        private readonly IUIManager _uiManager;
        private readonly IPurchasableItemsAggregator _purchasableItemsAggregator;

        protected BaseCelebrationWindowController(LogicAtomWindow windowType, IPlayerWallet playerWallet, IImprovedCelebrationsManager celebrationManager,
            IUIManager uiManager, IGameInitializator gameInitializator, IMetaGameStartController metaGame, ICelebrationRewardsManager celebrationRewardsManager,
            IPurchasableItemsAggregator purchasableItemsAggregator)
            : base(windowType)
        {
            _playerWallet = playerWallet;
            _uiManager = uiManager;
            _purchasableItemsAggregator = purchasableItemsAggregator;
        }

        protected abstract string PrefabName { get; }

        protected abstract CelebrationType CelebrationType { get; }

        protected abstract CurrencyItemType CurrencyType { get; }

        protected abstract LogicAtomWindow AddCurrencyWindow { get; }

        /// <summary>
        /// Called on every buy click; the order of the list decides which item is bought.
        /// </summary>
        protected abstract List<ICelebrationPurchasableItem> UpdatePurchasableItems();

        protected override void OnBindAction(UIBinder<EventSources> binder)
        {
            // Both predicates return true, so every click runs its handler.
            binder.BindAction(EventSources.WND_CELEBRATION_BUY_ITEM, (s, s1) => true, HandleBuyClick);
            binder.BindAction(EventSources.WND_CELEBRATION_CURRENCY, (s, s1) => true, HandleCurrencyClick);
        }

        protected virtual void HandleItemPurchased(ICelebrationPurchasableItem item, CurrencyDiffMetaData diffMetadata)
        {
            _purchasableItemsAggregator.HandlePurchasedItem(item.Id, diffMetadata, item.Price.Amount);
        }

        private void HandleBuyClick(int id)
        {
            // No such item means the click does nothing.
            var item = UpdatePurchasableItems().FirstOrDefault(i => i.IsAvailableForPurchase && !i.IsBought);
            if (item == null)
            {
                return;
            }
            var price = new CurrencyPack(item.Price);
            // Not enough currency opens the same window as the currency button.
            if (!_playerWallet.CanSpend(price))
            {
                HandleCurrencyClick(id);
                return;
            }
            // One metadata object, tied to the item id, is shared by the spend and the aggregator
            // call.
            var diffMetadata = new CurrencyDiffMetaData(item.Id);
            // The spend comes first. An override of HandleItemPurchased must call the base method,
            // or the aggregator never learns of the purchase.
            _playerWallet.Spend(price, diffMetadata, true);
            HandleItemPurchased(item, diffMetadata);
        }

        private void HandleCurrencyClick(int id)
        {
            // Opened with an empty parameter set.
            _uiManager.CreateWindow(AddCurrencyWindow, new Dictionary<TypeOfParam, object>(), 0, false);
        }
    }
}
