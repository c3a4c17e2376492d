using Common;
using IsoTools;
using UnityEngine;

namespace Match3Museum
{
    /// <summary>
    /// The scene object of a loaded map, built from its location data: an iso world holding the
    /// ghost points and one hidden interactive object visual per interactive place.
    /// </summary>
    public class LocationVisual : MonoBehaviour, ILocationVisual
    {
        public Transform Transform => transform;

        public void Build(Location location)
        {
            gameObject.AddComponent<IsoWorld>();
            foreach (var place in location.ghostPoints)
            {
                AddChild<GhostPoint>(place).location = (MuseumLocation)System.Enum.Parse(typeof(MuseumLocation), place.name);
            }
            foreach (var place in location.interactives)
            {
                var visual = AddChild<InteractiveObjectVisual>(place);
                visual.NameInteractive = (InteractiveObjectsNames)System.Enum.Parse(typeof(InteractiveObjectsNames), place.name);
                visual.gameObject.SetActive(false);
            }
        }

        public GhostPoint[] GetGhostsPoints()
        {
            return GetComponentsInChildren<GhostPoint>();
        }

        private T AddChild<T>(SpawnPoint place) where T : Component
        {
            var child = new GameObject(place.name);
            child.transform.SetParent(transform, false);
            child.transform.position = place.position;
            return child.AddComponent<T>();
        }
    }
}
