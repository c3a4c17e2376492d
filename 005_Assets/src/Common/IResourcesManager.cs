using UnityEngine;

namespace Common
{
    public interface IResourcesManager
    {
        T LoadResource<T>(string name) where T : Object;

        bool HasLocalCopy { get; }
    }
}
