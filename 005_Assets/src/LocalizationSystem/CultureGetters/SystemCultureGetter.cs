/*
 * Builds the user's cultures by fetching raw names, passing each one through the corrector and
 * then the resolver, and collecting the results.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace LocalizationSystem.CultureGetters
{
    internal sealed class SystemCultureGetter : ICulturesGetter
    {
        private readonly ICultureNamesGetter _getter;
        private readonly ICultureNameResolver _resolver;
        private readonly ICultureNameCorrector _corrector;

        public SystemCultureGetter(ICultureNamesGetter getter, ICultureNameCorrector corrector,
            ICultureNameResolver resolver)
        {
            _getter = getter;
            _resolver = resolver;
            _corrector = corrector;
        }

        public IEnumerable<CultureInfo> GetCultures()
        {
            var cultureNames = _getter.GetCulturesNames();
            // A set, so names that end up as the same culture appear once; for example, "ba-RU" is
            // corrected to "ru" and collapses with an incoming "ru".
            var hashList = new HashSet<CultureInfo>();
            foreach (var systemName in cultureNames)
            {
                var fixedName = _corrector.CorrectName(systemName);
                var culture = _resolver.ResolveCulture(fixedName);
                hashList.Add(culture);
            }
            return hashList.ToList();
        }
    }
}
