/*
 * Shop product kinds, numbered from MoneyPack 0 through Spin 3.
 */
namespace Match3Museum
{
    public enum ShopProductType { MoneyPack, ShopPack, Offer, Spin }
}
