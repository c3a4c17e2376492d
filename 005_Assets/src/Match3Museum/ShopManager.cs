/*
 * Links the shop item list to the engine's purchasing service and keeps purchase totals.
 * LoadPurchases reads the items. Once ItemsLoaded fires, each item is registered as a consumable
 * product and the service is initialized with this object as its listener. Its OnInitialized
 * stores the controller and opens Purchase. Outcomes go out through
 * ShopItemProcessPurchaseComplete: success from ProcessPurchase, failure from OnPurchaseFailed or
 * from an early Purchase. Revenue, Count and LastPurchaseTime are written into the repository
 * before each save and read back when the game state is restored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using UnityEngine.Purchasing;

namespace Match3Museum
{
    /// <summary>
    /// Sells the downloaded items through the store. Only a purchase the store processes counts;
    /// revenue, count of purchases and the last purchase's time on the server clock are saved.
    /// </summary>
    public class ShopManager : IShopManager, IStoreListener
    {
        /// <summary>
        /// HandleBeforeSaving and HandleUpdateGameState share these keys; renaming one stops older
        /// saves from being read back.
        /// </summary>
        private const string RevenueKey = "shop_revenue";
        private const string CountKey = "shop_purchases_count";
        private const string LastPurchaseTimeKey = "shop_last_purchase_time";

        private readonly IShopItemsDownloader _shopItemsDownloader;
        private readonly ISaveManager _saveManager;
        private readonly IServerTimeLoader _serverTimeLoader;
        /// <summary>
        /// Null until OnInitialized runs; Purchase checks IsInitialized before using it.
        /// </summary>
        private IStoreController _storeController;

        public ShopManager(IShopItemsDownloader shopItemsDownloader, ISaveManager saveManager, IGameInitializator gameInitializator, IServerTimeLoader serverTimeLoader)
        {
            _serverTimeLoader = serverTimeLoader;
            _shopItemsDownloader = shopItemsDownloader;
            _saveManager = saveManager;
            _shopItemsDownloader.ItemsLoaded += HandleItemsLoaded;
            _saveManager.BeforeSavingToRepository += HandleBeforeSaving;
            gameInitializator.UpdateGameStateFromRepository += HandleUpdateGameState;
        }

        public event EventHandler<EventArgsGeneric<bool>> Initialized;
        public event EventHandler<EventArgsGeneric<List<IShopItem>>> ShopItemsReadyToMakePurchase;
        public event EventHandler<EventArgsGeneric<IShopItem, bool>> ShopItemProcessPurchaseComplete;
        public event EventHandler<EventArgsGeneric<bool, float, int>> UserPurchasesRecieved;

        public bool IsInitialized { get; private set; }
        public bool AreUserPurchasesReceived { get; private set; }
        public float Revenue { get; private set; }
        public int Count { get; private set; }
        public DateTime LastPurchaseTime { get; private set; }

        public void LoadPurchases()
        {
            _shopItemsDownloader.LoadItems();
        }

        public IShopItem FindItemWithProductId(string productId)
        {
            // Gives the first item whose ID matches, or null when none does.
            return _shopItemsDownloader.Items.FirstOrDefault(i => i.ID == productId);
        }

        public void Purchase(IShopItem shopItem)
        {
            if (!IsInitialized)
            {
                // Before the service is ready, the failure is reported at once instead of being
                // sent to the store.
                OnPurchaseComplete(shopItem, false);
                return;
            }
            // The outcome arrives later through ProcessPurchase or OnPurchaseFailed.
            _storeController.InitiatePurchase(shopItem.ID);
        }

        public bool CanAddReward(CurrencyItem currencyItem)
        {
            return false;
        }

        public void AddReward(CurrencyItem currencyItem, string source = "")
        {
        }

        public void OnInitialized(IStoreController controller)
        {
            _storeController = controller;
            IsInitialized = true;
            // Listeners get a copy of the item list.
            ShopItemsReadyToMakePurchase?.Invoke(this, new EventArgsGeneric<List<IShopItem>>(_shopItemsDownloader.Items.ToList()));
            Initialized?.Invoke(this, new EventArgsGeneric<bool>(true));
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            var shopItem = FindItemWithProductId(e.purchasedProduct.definition.id);
            // Example: two purchases of an item priced 4.99 raise Revenue by 9.98 and Count by 2.
            Revenue += shopItem.InitialPrice;
            Count++;
            // Taken on the server clock, which TimeAfterPurchaseCheck measures against.
            LastPurchaseTime = _serverTimeLoader.CurrentTime;
            // Complete tells the purchasing service that the purchase needs no further delivery,
            // so the totals are saved before returning.
            _saveManager.Save(false, false);
            OnPurchaseComplete(shopItem, true);
            return PurchaseProcessingResult.Complete;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
        {
            OnPurchaseComplete(FindItemWithProductId(product.definition.id), false);
        }

        private void HandleItemsLoaded(object sender, EventArgs e)
        {
            var builder = new ConfigurationBuilder();
            foreach (var item in _shopItemsDownloader.Items)
            {
                // Consumable, so the same product can be bought again and again.
                builder.AddProduct(item.ID, ProductType.Consumable);
            }
            // Initialization is asynchronous; the service later calls back into this listener.
            UnityPurchasing.Initialize(this, builder);
        }

        private void OnPurchaseComplete(IShopItem shopItem, bool success)
        {
            ShopItemProcessPurchaseComplete?.Invoke(this, new EventArgsGeneric<IShopItem, bool>(shopItem, success));
        }

        private void HandleBeforeSaving(object sender, EventArgsGeneric<IDataRepository> e)
        {
            e.SomeObject.Put(RevenueKey, Revenue);
            e.SomeObject.Put(CountKey, Count);
            e.SomeObject.Put(LastPurchaseTimeKey, LastPurchaseTime);
        }

        private void HandleUpdateGameState(object sender, EventArgsGeneric<IDataRepository> e)
        {
            // A save without these keys gives 0, 0 and DateTime.MinValue, so the elapsed time
            // since the last purchase is huge.
            Revenue = e.SomeObject.Get(RevenueKey, 0f);
            Count = e.SomeObject.Get(CountKey, 0);
            LastPurchaseTime = e.SomeObject.Get(LastPurchaseTimeKey, DateTime.MinValue);
            // Set before the event, so its listeners see the purchases as received.
            AreUserPurchasesReceived = true;
            UserPurchasesRecieved?.Invoke(this, new EventArgsGeneric<bool, float, int>(true, Revenue, Count));
        }
    }
}
