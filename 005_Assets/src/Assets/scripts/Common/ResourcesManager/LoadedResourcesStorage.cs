/*
 * Caches loaded Unity objects in a list and finds them by object name.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.scripts.Common.ResourcesManager
{
    public class LoadedResourcesStorage : ILoadedResourcesStorage
    {
        private List<Object> _loadedObjects = new List<Object>();

        public void AddResource(Object resource)
        {
            // No duplicate check, so lookups return the earliest added object with a given name.
            _loadedObjects.Add(resource);
        }

        public bool HasResource(string resourceName)
        {
            return _loadedObjects.Any(t => t.name == resourceName);
        }

        public T GetResource<T>(string resourceName) where T : Object
        {
            // Returns null when no name matches or when the match is not a T.
            return HasResource(resourceName) ? _loadedObjects.First(t => t.name == resourceName) as T : null;
        }
    }
}
