using System;
using System.Globalization;
using UnityEngine;

namespace Match3Museum
{
    /// <summary>
    /// Compares the application's version with the value part by part, so "1.10" is above "1.9". A
    /// value that is no version never passes.
    /// </summary>
    public class VersionCheck : CheckBase
    {
        public VersionCheck(CheckData checkData) : base(checkData)
        {
        }

        public override bool Passed()
        {
            Version current;
            Version expected;
            return Version.TryParse(Application.version, out current)
                && Version.TryParse(Convert.ToString(_data.value, CultureInfo.InvariantCulture), out expected)
                && PassedWithComparison(current.CompareTo(expected));
        }

        /// <summary>
        /// The version does not change while the game runs, so there is nothing to listen to.
        /// </summary>
        public override void Subscribe()
        {
        }

        public override void Unsubscribe()
        {
        }
    }
}
