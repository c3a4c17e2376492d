/*
 * Loads resources by name or by key with a callback, reports whether a bundle is loaded, and loads
 * or unloads the collections whose rules fit a given LoadResourceContext.
 */
using System;
using Object = UnityEngine.Object;

namespace Common
{
    public interface IResourcesManager
    {
        event EventHandler BundlesLoadedEvent;

        T LoadResource<T>(string name) where T : Object;

        void GetResource(string key, Action<object> callback);

        bool IsBundleLoaded(string bundleName);

        bool HasCollectionsToLoad(LoadResourceContext context);

        void LoadAppropriateCollections(LoadResourceContext context);

        void UnloadUnusedCollections(LoadResourceContext context);

        bool HasLocalCopy { get; }
    }
}
