/*
 * Reads localization packs stored as TextAssets under the Resources LanguagePacks path, and
 * unloads each asset once its data or name has been taken.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace LocalizationSystem
{
    internal sealed class ResourcesRepo : IResourcesRepo
    {
        internal const string LocalizationPath = "LanguagePacks/";

        public ResourcesRepo()
        {
        }

        public byte[] GetAsset(string name)
        {
            string resourcesPath = LocalizationPath + name;
            TextAsset asset = Resources.Load<TextAsset>(resourcesPath);
            if (asset == null)
            {
                return null;
            }

            // ToArray makes a copy of the bytes before UnloadAsset runs. A missing asset returns
            // null earlier instead.
            byte[] retBytes = asset.bytes.ToArray();
            Resources.UnloadAsset(asset);
            return retBytes;
        }

        public IEnumerable<string> GetResourcesNames()
        {
            // Loads every pack only to read its name, which is the form GetAsset expects back.
            var assets = Resources.LoadAll<TextAsset>(LocalizationPath);
            var names = new List<string>(assets.Length);
            foreach (var asset in assets)
            {
                names.Add(asset.name);
                Resources.UnloadAsset(asset);
            }
            return names;
        }
    }
}
