/*
 * Gives the store link built from the app identifier, and the platform name.
 */
using UnityEngine;

namespace Common
{
    public class PlatformConsts : IPlatformConsts
    {
        public string MarketLink => "market://details?id=" + Application.identifier;

        public string PlatformName => Application.platform.ToString();
    }
}
