/*
 * Contract that chooses one CultureInfo from a set of preferred cultures and the available ones;
 * each implementation sets the rule.
 */
using System.Collections.Generic;
using System.Globalization;

namespace LocalizationSystem.CultureSellectors
{
    public interface ICultureResolveStrategy
    {
        CultureInfo ResolveCulture(IEnumerable<CultureInfo> preferedCulturesCollection,
            IEnumerable<CultureInfo> availableCultures);
    }
}
