using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using UnityEngine;
using UnityEngine.Purchasing.MiniJSON;

namespace Match3Museum
{
    /// <summary>
    /// Reads the shop's items from the "configs/shop_items" list shipped in Resources; the one
    /// product class of the game is ArcheologistShopItem.
    /// </summary>
    public class ShopItemsDownloader : IShopItemsDownloader
    {
        private const string ItemsResource = "configs/shop_items";

        public event EventHandler ItemsLoaded;
        public event EventHandler LoadingFailed;

        public List<IShopItem> Items { get; private set; } = new List<IShopItem>();

        public void LoadItems()
        {
            var asset = Resources.Load<TextAsset>(ItemsResource);
            var list = asset != null ? Json.Deserialize(asset.text) as List<object> : null;
            if (list == null)
            {
                LoadingFailed?.Invoke(this, EventArgs.Empty);
                return;
            }

            Items = ParseUtils.ParseRepositoriesList<ArcheologistShopItem>(list).Cast<IShopItem>().ToList();
            ItemsLoaded?.Invoke(this, EventArgs.Empty);
        }
    }
}
