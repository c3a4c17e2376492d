/*
 * Contract for a source that yields a sequence of culture name strings.
 */
using System.Collections.Generic;

namespace LocalizationSystem.CultureGetters
{
    public interface ICultureNamesGetter
    {
        IEnumerable<string> GetCulturesNames();
    }
}
