/*
 * Maps a fixed set of regional culture names to a substitute culture name, and passes every other
 * name through unchanged.
 */
using System.Collections.Generic;

namespace LocalizationSystem.CultureGetters
{
    public sealed class CultureNameCorrector : ICultureNameCorrector
    {
        /// <summary>
        /// Lookup from an incoming culture name to its substitute. Keys use the default
        /// case-sensitive string comparison, so "br-FR" maps to "fr-FR" but "BR-FR" is left alone.
        /// </summary>
        private static readonly Dictionary<string, string> FixNamesDict = new Dictionary<string, string>
        {
            { "quz-BO", "es-BO" },
            { "arn-CL", "es-CL" },
            { "sr-Cyrl-BA", "en" },
            { "sr-Cyrl-ME", "en" },
            { "quz-EC", "es-EC" },
            { "se-FI", "sv-FI" },
            { "sms-FI", "sv-FI" },
            { "smn-FI", "sv-FI" },
            { "br-FR", "fr-FR" },
            { "oc-FR", "fr-FR" },
            { "co-FR", "fr-FR" },
            { "hsb-DE", "de-DE" },
            { "dsb-DE", "de-DE" },
            { "bn-IN", "hi-IN" },
            { "or-IN", "hi-IN" },
            { "ml-IN", "hi-IN" },
            { "as-IN", "hi-IN" },
            { "ga-IE", "en" },
            { "lb-LU", "de-LU" },
            { "fy-NL", "nl-NL" },
            { "se-NO", "nb-NO" },
            { "smj-NO", "nb-NO" },
            { "sma-NO", "nb-NO" },
            { "ba-RU", "ru" },
            { "sah-RU", "ru" },
            { "se-SE", "sv-SE" },
            { "smj-SE", "sv-SE" },
            { "sma-SE", "sv-SE" },
            { "cy-GB", "en-GB" },
            { "gd-GB", "en-GB" },
            { "be-RU", "be" }
        };

        public CultureNameCorrector()
        {
        }

        /// <summary>
        /// Returns the mapped name when oldName is a key and oldName itself otherwise, so "ba-RU"
        /// becomes "ru" and "de-DE" comes back as is. A null oldName makes ContainsKey throw
        /// ArgumentNullException.
        /// </summary>
        public string CorrectName(string oldName)
        {
            return FixNamesDict.ContainsKey(oldName) ? FixNamesDict[oldName] : oldName;
        }
    }
}
