/*
 * Declares a lookup from a currency item type to an integer count.
 */
using Common;

namespace Match3
{
    public interface IBoostCountsConfig
    {
        int GetCount(CurrencyItemType rewards);
    }
}
