using UnityEngine;

namespace Common
{
    public class ResourcesManager : IResourcesManager
    {
        /// <summary>
        /// Every resource ships in the build's Resources, so there is always a local copy.
        /// </summary>
        public bool HasLocalCopy => true;

        public T LoadResource<T>(string name) where T : Object
        {
            return Resources.Load<T>(name);
        }
    }
}
