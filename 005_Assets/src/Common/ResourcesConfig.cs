using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Common
{
    /// <summary>
    /// The resource items of the game; the last one loaded answers GetItem.
    /// </summary>
    public class ResourcesConfig : ScriptableObject, IResourcesConfig
    {
        private static ResourcesConfig _instance;

        [SerializeField] private List<ResourceItem> _items = new List<ResourceItem>();

        public IEnumerable<ResourceItem> AllItems
        {
            get { return _items; }
        }

        public static ResourceItem GetItem(string key)
        {
            return _instance._items.FirstOrDefault(i => i.Key == key);
        }

        private void OnEnable()
        {
            _instance = this;
        }
    }
}
