/*
 * Localization service contract: it holds the current culture, changes it from a set of preferred
 * cultures while raising CultureChanged, and returns the text for a key, with or without format
 * parameters.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace LocalizationSystem
{
    public interface ILocalizationManager
    {
        event EventHandler<CultureArgs> CultureChanged;

        CultureInfo CurrentCulture { get; }

        void ChangeCulture(IEnumerable<CultureInfo> preferredCultures);

        string GetValue(string key);

        string GetValue(string key, params object[] parameters);
    }
}
