/*
 * Contract for fetching shop items into Items, reporting the outcome through ItemsLoaded or
 * LoadingFailed events.
 */
using System;
using System.Collections.Generic;

namespace Match3Museum
{
    public interface IShopItemsDownloader
    {
        event EventHandler ItemsLoaded;
        event EventHandler LoadingFailed;

        List<IShopItem> Items { get; }

        void LoadItems();
    }
}
