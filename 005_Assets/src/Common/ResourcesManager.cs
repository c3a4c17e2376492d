/*
 * Keeps an in-memory index of bundle folders under Resources, keyed by item key, and resolves
 * resource names through it. LoadAppropriateCollections and UnloadUnusedCollections both filter
 * the config's items through GetAppropriateItems, so a bundle stays indexed just while that filter
 * keeps its key. Loading indexes each asset of a folder by its name and then raises
 * BundlesLoadedEvent. LoadResource prefers an indexed asset's folder path and falls back to the
 * bare name, while GetResource reads an item's file straight from disk instead of through
 * Resources.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.scripts.Common.ResourcesManager;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Common
{
    /// <summary>
    /// Loads resources, first from the loaded bundles. A bundle is a folder under Resources named
    /// by its item's key; it is loaded while one of its rules fits or it is marked necessary, and
    /// unloaded once neither holds.
    /// </summary>
    public class ResourcesManager : IResourcesManager
    {
        private readonly IResourcesConfig _resourcesConfig;
        private readonly INecessaryBundlesStorage _necessaryBundlesStorage;
        /// <summary>
        /// Bundle key to the index of its assets; a key is present exactly while IsBundleLoaded
        /// reports it.
        /// </summary>
        private readonly Dictionary<string, BundleResourceItemsCollection> _loadedBundles = new Dictionary<string, BundleResourceItemsCollection>();

        public ResourcesManager(IResourcesConfig resourcesConfig, INecessaryBundlesStorage necessaryBundlesStorage)
        {
            _resourcesConfig = resourcesConfig;
            _necessaryBundlesStorage = necessaryBundlesStorage;
        }

        public event EventHandler BundlesLoadedEvent;

        /// <summary>
        /// Every resource and bundle ships in the build's Resources, so there is always a local copy.
        /// </summary>
        public bool HasLocalCopy => true;

        public T LoadResource<T>(string name) where T : Object
        {
            // Takes the first asset with the requested name found across all indexed bundles, so
            // if two bundles hold the same name only one is used; e.g. "icon" found in bundle
            // "winter" loads "winter/icon".
            var info = _loadedBundles.Values.SelectMany(b => b).FirstOrDefault(i => i.Path == name);
            return Resources.Load<T>(info != null ? info.BundleName + "/" + info.Path : name);
        }

        public void GetResource(string key, Action<object> callback)
        {
            var item = _resourcesConfig.AllItems.FirstOrDefault(i => i.Key == key);
            // The destination path may be a file URL; stripping the scheme leaves a plain path for
            // File.Exists. An unknown key or a missing file gives the callback null.
            var path = item == null ? null : item.GetPathByDestination().Replace("file://", string.Empty);
            callback(path != null && File.Exists(path) ? File.ReadAllBytes(path) : null);
        }

        public bool IsBundleLoaded(string bundleName)
        {
            return _loadedBundles.ContainsKey(bundleName);
        }

        public bool HasCollectionsToLoad(LoadResourceContext context)
        {
            return GetAppropriateItems(context).Any(i => !IsBundleLoaded(i.Key));
        }

        public void LoadAppropriateCollections(LoadResourceContext context)
        {
            // Only keys not yet indexed are loaded; the event below is raised even when nothing
            // new was loaded.
            foreach (var item in GetAppropriateItems(context).Where(i => !IsBundleLoaded(i.Key)).ToArray())
            {
                var collection = new BundleResourceItemsCollection();
                // LoadAll loads every asset in the Resources folder of that name; an empty or
                // absent folder leaves an empty collection that still marks the bundle loaded.
                foreach (var asset in Resources.LoadAll(item.Key))
                {
                    collection.AddToCollection(new BundleResourceItemInfo(item.Key, asset.name, item));
                }
                _loadedBundles[item.Key] = collection;
            }

            var handler = BundlesLoadedEvent;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public void UnloadUnusedCollections(LoadResourceContext context)
        {
            var needed = GetAppropriateItems(context).Select(i => i.Key).ToArray();
            // The keys to drop are copied first because removing from the dictionary while
            // enumerating its Keys would throw; only the index entry is removed.
            foreach (var bundleName in _loadedBundles.Keys.Where(k => !needed.Contains(k)).ToArray())
            {
                _loadedBundles.Remove(bundleName);
            }
        }

        private IEnumerable<ResourceItem> GetAppropriateItems(LoadResourceContext context)
        {
            // Items without rules never qualify, even when the storage marks them necessary.
            return _resourcesConfig.AllItems.Where(i => i.Rules.Count > 0 &&
                (_necessaryBundlesStorage.HasBundle(i.Key) || i.Rules.Any(r => r.IsFit(context))));
        }
    }
}
