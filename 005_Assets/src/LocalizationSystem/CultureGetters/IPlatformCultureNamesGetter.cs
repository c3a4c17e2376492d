/*
 * A culture names source that also answers, for a given RuntimePlatform, whether that platform is
 * supported.
 */
using UnityEngine;

namespace LocalizationSystem.CultureGetters
{
    public interface IPlatformCultureNamesGetter : ICultureNamesGetter
    {
        bool CheckPlatformSupport(RuntimePlatform platform);
    }
}
