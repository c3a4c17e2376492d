/*
 * Visual shop item contract that pairs a shop item with a sprite lookup per currency type.
 */
using Common;
using UnityEngine;

namespace Match3Museum
{
    public interface IVisualShopItem
    {
        IShopModifiedItem ShopItem { get; }
        Sprite GetSpriteByCurrencyItemType(CurrencyItemType currencyItemType);
    }
}
