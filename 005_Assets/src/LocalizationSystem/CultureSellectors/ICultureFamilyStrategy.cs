/*
 * Contract that picks a CultureInfo for a given culture out of the available cultures; each
 * implementation sets the rule.
 */
using System.Collections.Generic;
using System.Globalization;

namespace LocalizationSystem.CultureSellectors
{
    public interface ICultureFamilyStrategy
    {
        CultureInfo ResolveFamily(CultureInfo culture, IEnumerable<CultureInfo> availableCultures);
    }
}
