/*
 * Takes culture names from the first platform getter, in list order, whose CheckPlatformSupport
 * accepts the running Unity platform.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LocalizationSystem.CultureGetters
{
    internal sealed class NamesGetterComposite : ICultureNamesGetter
    {
        private readonly IEnumerable<IPlatformCultureNamesGetter> _namesGetters;

        public NamesGetterComposite(List<IPlatformCultureNamesGetter> namesGetters)
        {
            _namesGetters = namesGetters;
        }

        public IEnumerable<string> GetCulturesNames()
        {
            foreach (var getter in _namesGetters)
            {
                if (getter.CheckPlatformSupport(Application.platform))
                {
                    return getter.GetCulturesNames();
                }
            }
            // When no getter matches, a single empty name is returned, which passes the corrector
            // unchanged and resolves to the invariant culture because new CultureInfo("") yields
            // it.
            return new List<string>
            {
                string.Empty
            };
        }
    }
}
