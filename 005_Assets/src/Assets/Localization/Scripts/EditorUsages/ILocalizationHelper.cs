/*
 * Key-value access to localized strings and to the invariant dictionary, plus a Russian-to-English
 * conversion of a value.
 */
using System.Collections.Generic;

namespace Assets.Localization.Scripts.EditorUsages
{
    public interface ILocalizationHelper
    {
        void SetValue(string key, string value);
        string GetValue(string key);

        IDictionary<string, string> GetInvariantDict();

        string TranslateRuToEn(string value);
    }
}
