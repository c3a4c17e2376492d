/*
 * Contract for a source that yields a sequence of CultureInfo objects.
 */
using System.Collections.Generic;
using System.Globalization;

namespace LocalizationSystem.CultureGetters
{
    public interface ICulturesGetter
    {
        IEnumerable<CultureInfo> GetCultures();
    }
}
