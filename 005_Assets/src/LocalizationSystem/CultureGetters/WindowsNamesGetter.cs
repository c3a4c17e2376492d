/*
 * Reads the Windows user default locale through KERNEL32's GetUserDefaultLCID and reports its
 * culture name. It declares support only for the Windows editor and player, where that native call
 * exists.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using UnityEngine;

namespace LocalizationSystem.CultureGetters
{
    internal sealed class WindowsNamesGetter : IPlatformCultureNamesGetter, ICultureNamesGetter
    {
        [DllImport("KERNEL32.DLL")]
        private static extern int GetUserDefaultLCID();

        public WindowsNamesGetter()
        {
        }

        public bool CheckPlatformSupport(RuntimePlatform platform)
        {
            switch (platform)
            {
                case RuntimePlatform.WindowsEditor:
                    return true;
                case RuntimePlatform.WindowsPlayer:
                    return true;
                default:
                    return false;
            }
        }

        public IEnumerable<string> GetCulturesNames()
        {
            var name = string.Empty;
            // If the runtime has no culture for the returned LCID, GetCultureInfo throws
            // CultureNotFoundException, which is an ArgumentException. The list then carries a
            // single empty name, which later resolves to the invariant culture.
            try
            {
                name = CultureInfo.GetCultureInfo(GetUserDefaultLCID()).Name;
            }
            catch (ArgumentException)
            {
            }
            return new List<string> { name };
        }
    }
}
