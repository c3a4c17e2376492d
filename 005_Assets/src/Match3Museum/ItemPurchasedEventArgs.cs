/*
 * An immutable record of one soft-item purchase: the sku, two string-keyed dictionaries, an event
 * name and an integer price.
 */
using System.Collections.Generic;

namespace Match3Museum
{
    public class ItemPurchasedEventArgs
    {
        /// <summary>
        /// Meta and Data keep the dictionary references the caller passed, so later changes to them
        /// show through.
        /// </summary>
        public ItemPurchasedEventArgs(SoftItemSku sku, Dictionary<string, object> meta, Dictionary<string, object> data, string eventName, int price)
        {
            Sku = sku;
            Meta = meta;
            Data = data;
            EventName = eventName;
            Price = price;
        }

        public SoftItemSku Sku { get; private set; }
        public Dictionary<string, object> Meta { get; private set; }
        public Dictionary<string, object> Data { get; private set; }
        public string EventName { get; private set; }
        public int Price { get; private set; }
    }
}
