using System;
using System.Collections.Generic;
using Common;

namespace Match3Museum
{
    /// <summary>
    /// The real-money shop. ShopItemProcessPurchaseComplete tells each purchase attempt with
    /// whether it was paid; UserPurchasesRecieved gives the stored history (received, revenue,
    /// count). LastPurchaseTime is the last paid purchase's server time, DateTime.MinValue before any.
    /// </summary>
    public interface IShopManager : IRewardHandler
    {
        event EventHandler<EventArgsGeneric<bool>> Initialized;
        event EventHandler<EventArgsGeneric<List<IShopItem>>> ShopItemsReadyToMakePurchase;
        event EventHandler<EventArgsGeneric<IShopItem, bool>> ShopItemProcessPurchaseComplete;
        event EventHandler<EventArgsGeneric<bool, float, int>> UserPurchasesRecieved;

        bool IsInitialized { get; }
        bool AreUserPurchasesReceived { get; }
        float Revenue { get; }
        int Count { get; }
        DateTime LastPurchaseTime { get; }

        void LoadPurchases();

        IShopItem FindItemWithProductId(string productId);

        void Purchase(IShopItem shopItem);
    }
}
