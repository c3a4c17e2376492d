/*
 * Hands out GameObjects by string id, takes them back, and receives an IResourcesManager through
 * SetDependencies.
 */
using Common;
using UnityEngine;

namespace Match3
{
    public interface IPoolGameObjectsManager
    {
        GameObject GetItem(string id);

        void ReturnItem(GameObject go);

        void SetDependencies(IResourcesManager resourcesManager);
    }
}
