/*
 * Looks up soft items either by SKU or by reward currency type.
 */
using Common;

namespace Match3Museum
{
    public interface ISoftItemsConfig
    {
        ISoftItem GetSoftItemBySku(SoftItemSku sku);
        ISoftItem GetSoftItemByReward(CurrencyItemType itemType);
    }
}
