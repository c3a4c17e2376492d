/*
 * Finds the nearest available ancestor of a culture by climbing CultureInfo.Parent until it
 * reaches an available culture or the invariant root; for example, "pt-BR" with only "pt"
 * available yields "pt".
 */
using System.Collections.Generic;
using System.Globalization;

namespace LocalizationSystem.CultureSellectors
{
    public sealed class NearestFamlilyStrategy : ICultureFamilyStrategy
    {
        public NearestFamlilyStrategy()
        {
        }

        public CultureInfo ResolveFamily(CultureInfo culture, IEnumerable<CultureInfo> availableCultures)
        {
            var cultureHash = new HashSet<CultureInfo>(availableCultures);
            // The invariant check ends the climb, because the invariant culture is its own parent.
            while (!cultureHash.Contains(culture) && !culture.Equals(CultureInfo.InvariantCulture))
            {
                culture = culture.Parent;
            }
            return culture;
        }
    }
}
