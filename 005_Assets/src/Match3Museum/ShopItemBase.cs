using System;
using Assets.scripts.Common;

namespace Match3Museum
{
    /// <summary>
    /// A store product: its product id and its price; each kind of product derives from it.
    /// </summary>
    public abstract class ShopItemBase : IShopItem, ISerializableToRepository
    {
        public string ID { get; private set; }
        public float InitialPrice { get; private set; }
        public string AnalyticsType { get; protected set; }

        public abstract ShopProductType ShopProductType { get; }

        public virtual bool NeedToShowAsReward => false;

        public virtual bool IsBestValue => false;

        public virtual bool IsMostPopular => false;

        public virtual void SetBestPriceEnabled()
        {
        }

        public virtual void SetMostPopularEnabled()
        {
        }

        /// <summary>
        /// The filter that tells whether the item may be shown; nothing lists the items, so it is not kept.
        /// </summary>
        public void SetCanShowFilter(Func<IShopItem, bool> canShowFilter)
        {
        }

        public void Serialize(IDataRepository rep)
        {
            rep.Put("id", ID);
            rep.Put("price", InitialPrice);
        }

        public bool DeSerialize(IDataRepository rep)
        {
            ID = rep.Get("id", string.Empty);
            InitialPrice = rep.Get("price", 0f);
            return !string.IsNullOrEmpty(ID);
        }
    }
}
