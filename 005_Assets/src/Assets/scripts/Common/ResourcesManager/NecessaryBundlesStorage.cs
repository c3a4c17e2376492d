/*
 * Keeps a list of bundle names that lasts across sessions by tying it to the save and load events
 * passed to the constructor. On load the whole list is replaced by what the repository holds under
 * "loaded_bundles"; on save the current list is written back under the same key. Add and remove
 * reject empty names, and also reject duplicates or names not in the list, by logging an error and
 * returning unchanged. Lookups ignore case, but add and remove match case exactly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Match3Museum;
using UnityEngine;

namespace Assets.scripts.Common.ResourcesManager
{
    public class NecessaryBundlesStorage : INecessaryBundlesStorage 
    {
        /// <summary>
        /// HandleLoad swaps in a new list instead of filling this one, so the starting empty list
        /// only matters until the first load.
        /// </summary>
        private List<string> _bundles = new List<string>();

        public NecessaryBundlesStorage(ISaveManager saveManager, IGameInitializator gameInitializator)
        {
            saveManager.BeforeSavingToRepository += HandleSave;
            gameInitializator.UpdateGameStateFromRepository += HandleLoad;
        }

        private void HandleLoad(object sender, global::Common.EventArgsGeneric<IDataRepository> e)
        {
            // A fresh empty list is passed as the fallback value for the key.
            _bundles = e.SomeObject.Get("loaded_bundles", new List<string>());
        }

        private void HandleSave(object sender, global::Common.EventArgsGeneric<IDataRepository> e)
        {
            e.SomeObject.Put("loaded_bundles", _bundles);
        }

        public void Initialize()
        { }

        public void AddBundle(string bundleName)
        {
            if(String.IsNullOrEmpty(bundleName))
            {
                Debug.LogError(string.Format("bundleName {0} is empty!", bundleName));
                return;
            }

            // Contains matches case exactly, so "Forest" and "forest" can both be added even
            // though HasBundle treats them as one name.
            if(_bundles.Contains(bundleName))
            {
                Debug.LogError("BundleStorage already contains bundle: " + bundleName);
                return;
            }

            _bundles.Add(bundleName);
        }

        public void RemoveBundle(string bundleName)
        {
            if (String.IsNullOrEmpty(bundleName))
            {
                Debug.LogError(string.Format("bundleName {0} is empty!", bundleName));
                return;
            }

            if (!_bundles.Contains(bundleName))
            {
                Debug.LogError("BundleStorage does not contain bundle: " + bundleName);
                return;
            }

            _bundles.Remove(bundleName);
        }

        public bool HasBundle(string bundleName)
        {
            // Both sides are lowercased before comparing, so a stored "Forest" makes
            // HasBundle("FOREST") return true.
            return _bundles.Any(t => t.ToLower() == bundleName.ToLower());
        }
    }
}
