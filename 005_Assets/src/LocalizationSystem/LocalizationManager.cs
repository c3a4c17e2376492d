/*
 * Keeps one culture's strings in a key/value table and answers lookups from it. ChangeCulture
 * turns the repo's pack names into cultures, lets the resolve strategy pick one from the preferred
 * list, and does nothing when the pick equals the current culture. Otherwise it refills the table
 * from the chosen pack, passing each value through the formatter, then sets CurrentCulture and
 * raises CultureChanged. The constructor's first call has no subscribers yet.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using LocalizationSystem.CultureGetters;
using LocalizationSystem.CultureSellectors;

namespace LocalizationSystem
{
    /// <summary>
    /// Holds the language pack of the current culture. A pack is a text asset named by its culture,
    /// with one "key=value" line per string; the English pack, named by the invariant alias, stands
    /// for the invariant culture.
    /// </summary>
    public sealed class LocalizationManager : ILocalizationManager
    {
        private readonly IResourcesRepo _resourcesRepo;
        private readonly ICultureResolveStrategy _cultureResolveStrategy;
        private readonly ITextFormatter _textFormatter;
        private readonly Dictionary<string, string> _values = new Dictionary<string, string>();

        public event EventHandler<CultureArgs> CultureChanged;

        public CultureInfo CurrentCulture { get; private set; }

        public LocalizationManager(ICulturesGetter culturesGetter, IResourcesRepo resourcesRepo,
            ICultureResolveStrategy cultureResolveStrategy, ITextFormatter textFormatter)
        {
            _resourcesRepo = resourcesRepo;
            _cultureResolveStrategy = cultureResolveStrategy;
            _textFormatter = textFormatter;
            ChangeCulture(culturesGetter.GetCultures());
        }

        public void ChangeCulture(IEnumerable<CultureInfo> preferredCultures)
        {
            var availableCultures = _resourcesRepo.GetResourcesNames().Select(ToCulture).ToList();
            var culture = _cultureResolveStrategy.ResolveCulture(preferredCultures, availableCultures);
            // On the first call CurrentCulture is null, so Equals is false and the pack always
            // loads.
            if (culture.Equals(CurrentCulture))
            {
                return;
            }
            _values.Clear();
            // The invariant culture's name is empty, so its pack is fetched under the alias's
            // name.
            var pack = _resourcesRepo.GetAsset(culture.Equals(CultureInfo.InvariantCulture)
                ? CultureResolver.InvariantAlias.Name
                : culture.Name);
            // A null pack leaves the table empty, so every lookup returns its key.
            if (pack != null)
            {
                foreach (var line in Encoding.UTF8.GetString(pack).Split('\n'))
                {
                    // Only the first '=' splits, so values may hold '='; lines with no '=' or a
                    // leading '=' are skipped. For "title=Hi\r", the key is "title" and the value
                    // is "Hi". A repeated key keeps its last value.
                    var division = line.IndexOf('=');
                    if (division > 0)
                    {
                        _values[line.Substring(0, division)] =
                            _textFormatter.FormatText(line.Substring(division + 1).TrimEnd('\r'));
                    }
                }
            }
            var oldCulture = CurrentCulture;
            CurrentCulture = culture;
            CultureChanged?.Invoke(this, new CultureArgs(culture, oldCulture));
        }

        /// <summary>
        /// A key missing from the pack gives the key itself.
        /// </summary>
        public string GetValue(string key)
        {
            string value;
            return _values.TryGetValue(key, out value) ? value : key;
        }

        /// <summary>
        /// The parameters fill the {0}, {1} placeholders of the value.
        /// </summary>
        public string GetValue(string key, params object[] parameters)
        {
            // A missing key is used as the format string itself.
            return string.Format(GetValue(key), parameters);
        }

        private static CultureInfo ToCulture(string packName)
        {
            var culture = new CultureInfo(packName);
            // Maps the alias back to the invariant culture so it matches what the resolver
            // returns.
            return culture.Equals(CultureResolver.InvariantAlias) ? CultureInfo.InvariantCulture : culture;
        }
    }
}
