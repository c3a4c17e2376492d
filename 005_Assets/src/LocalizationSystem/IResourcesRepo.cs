/*
 * Source of raw localization assets: it gives an asset's bytes by name, or lists the resource
 * names it holds.
 */
using System.Collections.Generic;

namespace LocalizationSystem
{
    public interface IResourcesRepo
    {
        byte[] GetAsset(string name);
        IEnumerable<string> GetResourcesNames();
    }
}
