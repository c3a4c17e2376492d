/*
 * Turns escape sequences such as backslash-n into their characters via Regex.Unescape, and returns
 * an empty string for null, empty or badly escaped text.
 */
using System;
using System.Text.RegularExpressions;

namespace LocalizationSystem
{
    public sealed class UnescapeFormatter : ITextFormatter
    {
        public UnescapeFormatter()
        {
        }

        public string FormatText(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }
            try
            {
                return Regex.Unescape(text);
            }
            catch (ArgumentException)
            {
            }

            return string.Empty;
        }
    }
}
