/*
 * Chooses the culture to use by going through the preferred cultures in their given order and
 * asking the family strategy for the closest available match to each.
 */
using System.Collections.Generic;
using System.Globalization;

namespace LocalizationSystem.CultureSellectors
{
    public sealed class CultureResolver : ICultureResolveStrategy
    {
        /// <summary>
        /// Culture treated as equivalent to the invariant content. Culture names are
        /// case-insensitive, so "En" is the neutral English culture.
        /// </summary>
        public static readonly CultureInfo InvariantAlias = new CultureInfo("En");
        private readonly ICultureFamilyStrategy _cultureFamilyStrategy;

        public CultureResolver(ICultureFamilyStrategy cultureFamilyStrategy)
        {
            _cultureFamilyStrategy = cultureFamilyStrategy;
        }

        public CultureInfo ResolveCulture(IEnumerable<CultureInfo> preferedCulturesCollection,
            IEnumerable<CultureInfo> availableCultures)
        {
            foreach (var preffered in preferedCulturesCollection)
            {
                var fixedCulture = _cultureFamilyStrategy.ResolveFamily(preffered, availableCultures);
                // An invariant match is accepted only when the preferred culture descends from
                // English. With no English pack, "en-US" resolves to invariant and is returned,
                // while "fr-FR" resolving to invariant moves on to the next preference.
                if (!fixedCulture.Equals(CultureInfo.InvariantCulture) || CheckParentForInvariant(preffered))
                {
                    return fixedCulture;
                }
            }
            return CultureInfo.InvariantCulture;
        }

        /// <summary>
        /// Walks the parent chain, which ends at the invariant culture, looking for the English
        /// alias.
        /// </summary>
        private bool CheckParentForInvariant(CultureInfo info)
        {
            while (!info.Equals(CultureInfo.InvariantCulture))
            {
                if (info.Equals(InvariantAlias))
                {
                    return true;
                }
                info = info.Parent;
            }
            return false;
        }
    }
}
