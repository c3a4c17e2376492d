/*
 * Stores serialized tables of portraits and dialog backgrounds as an asset, and looks entries up
 * by name or by location and facing direction, with a linear search on each call.
 */
using Fungus;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PortraitSystem
{
    public class PortraitsConfig : ScriptableObject, IPortraitsConfig
    {
        [SerializeField]
        private DialogBackgroundDescription[] _backgrounds;

        [SerializeField]
        private List<Portrait> _portraits = new List<Portrait>();

        public List<string> GetAllPortraitsNames()
        {
            return _portraits.Select(x => x.Name).ToList();
        }

        public Portrait GetPortraitByName(string name)
        {
            // Find returns the first match, so an earlier entry with a duplicate name hides any
            // later one; when nothing matches, an error is logged and null is returned.
            Portrait result = _portraits.Find(x => x.Name.Equals(name));
            if (result == null)
            {
                Debug.LogError("Portrait not found: " + name);
            }
            return result;
        }

        public string GetBackgroundPrefabName(MapNames location, FacingDirection direction)
        {
            // If no entry matches both location and direction, the method returns an empty string
            // rather than null.
            var background = _backgrounds.FirstOrDefault(b => b.Direction == direction && b.Location == location);
            return background != null ? background.PrefabName : string.Empty;
        }
    }
}
