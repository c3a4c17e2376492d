/*
 * Pairs a shop item with a sprite map keyed by currency type, so a view can look up the icon for
 * each currency the item uses.
 */
namespace Match3Museum
{
    #region Using Directives

    using System.Collections.Generic;
    using Common;
    using UnityEngine;

    #endregion

    public class VisualShopItem : IVisualShopItem
    {
        #region Constructors

        public VisualShopItem(IShopModifiedItem shopItem, Dictionary<CurrencyItemType, Sprite> visualDictionary)
        {
            ShopItem = shopItem;
            VisualDictionary = visualDictionary;
        }

        #endregion

        #region Properties

        public IShopModifiedItem ShopItem { get; private set; }

        public Dictionary<CurrencyItemType, Sprite> VisualDictionary { get; private set; }

        #endregion

        #region Methods

        public Sprite GetSpriteByCurrencyItemType(CurrencyItemType currencyItemType)
        {
            // Checking ContainsKey first turns a missing currency type into a null result instead
            // of a KeyNotFoundException, so callers must handle null. A null VisualDictionary
            // would still throw here.
            if (VisualDictionary.ContainsKey(currencyItemType))
            {
                return VisualDictionary[currencyItemType];
            }

            return null;
        }

        #endregion
    }
}
