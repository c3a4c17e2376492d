/*
 * Event payload for a culture change, carrying the culture now in effect and the one it replaced,
 * both fixed at construction.
 */
using System;
using System.Globalization;

namespace LocalizationSystem
{
    public sealed class CultureArgs : EventArgs
    {
        public readonly CultureInfo Culture;
        public readonly CultureInfo OldCulture;

        public CultureArgs(CultureInfo culture, CultureInfo oldCulture)
        {
            Culture = culture;
            OldCulture = oldCulture;
        }
    }
}
