/*
 * Contract for mapping a culture name string to a CultureInfo.
 */
using System.Globalization;

namespace LocalizationSystem.CultureGetters
{
    public interface ICultureNameResolver
    {
        CultureInfo ResolveCulture(string name);
    }
}
