using UnityEngine;

namespace Common
{
    public class ResourcesManager : IResourcesManager
    {
        public T LoadResource<T>(string name) where T : Object
        {
            return Resources.Load<T>(name);
        }
    }
}
