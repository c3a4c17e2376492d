using Assets.scripts.Common;

namespace Match3Museum
{
    /// <summary>
    /// A store product: its product id and its price.
    /// </summary>
    public class ShopItem : IShopItem, ISerializableToRepository
    {
        public string ID { get; private set; }
        public float InitialPrice { get; private set; }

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
