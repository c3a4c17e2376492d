/*
 * Turns a culture name into a CultureInfo, dropping trailing hyphen-separated parts until the
 * runtime accepts one, and falls back to the invariant culture.
 */
using System;
using System.Globalization;

namespace LocalizationSystem.CultureGetters
{
    public sealed class CultureNameResolver : ICultureNameResolver
    {
        public const char DivisionSymbol = '-';

        public CultureNameResolver()
        {
        }

        public CultureInfo ResolveCulture(string name)
        {
            var culture = CultureInfo.InvariantCulture;
            int lastDivision = -1;
            do
            {
                // Reset on each pass so the loop ends once a construction succeeds. For a rejected
                // "a-b-c" it retries "a-b", then "a"; if "a" also fails, no hyphen is left and
                // InvariantCulture is returned.
                lastDivision = -1;
                try
                {
                    culture = new CultureInfo(name);
                }
                catch (ArgumentException)
                {
                    lastDivision = name.LastIndexOf(DivisionSymbol);
                    if (lastDivision >= 0)
                    {
                        name = name.Substring(0, lastDivision);
                    }
                }
            } while (culture.Equals(CultureInfo.InvariantCulture) && lastDivision >= 0);
            return culture;
        }
    }
}
