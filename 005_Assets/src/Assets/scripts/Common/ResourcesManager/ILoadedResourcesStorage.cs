/*
 * Stores loaded Unity objects and retrieves them by name, typed through a generic parameter
 * constrained to UnityEngine.Object.
 */
using UnityEngine;

namespace Assets.scripts.Common.ResourcesManager
{
    public interface ILoadedResourcesStorage
    {
        void AddResource(Object resource);
        bool HasResource(string resourceName);
        T GetResource<T>(string resourceName) where T : Object;
    }
}
