/*
 * Declares a config that maps a CurrencyItemType to the LogicAtomWindow for that currency.
 */
using Common;

namespace Match3Museum
{
    public interface ICarouselConfig
    {
        LogicAtomWindow GetWindowByCurrency(CurrencyItemType itemType);
    }
}
