/*
 * Implements ILocalizationHelper with no storage: SetValue discards its input, GetValue always
 * yields an empty string, GetInvariantDict returns a new empty dictionary on each call, and
 * TranslateRuToEn hands back its argument unchanged.
 */
using System.Collections.Generic;

namespace Assets.Localization.Scripts.EditorUsages
{
    public class LocalizationRuntimeHelper : ILocalizationHelper
    {
        public LocalizationRuntimeHelper()
        {
        }

        public void SetValue(string key, string value)
        {
        }

        public string GetValue(string key)
        {
            return string.Empty;
        }

        public IDictionary<string, string> GetInvariantDict()
        {
            return new Dictionary<string, string>();
        }

        public string TranslateRuToEn(string value)
        {
            return value;
        }
    }
}
