// Stand-in for IsoTools (an isometric sorting Unity package, outside code, not rebuilt): an iso object keeps its iso position and size and its sorting flag; the iso world finds its iso objects by tag and projects iso points to the screen. Nothing is sorted or drawn.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace IsoTools
{
    public class IsoObject : MonoBehaviour
    {
        public class InternalState
        {
            public Transform Transform;
            public bool Sorting = true;
        }

        private InternalState _internal;

        public Vector3 position { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        public InternalState Internal => _internal ?? (_internal = new InternalState { Transform = transform });

        public IsoWorld isoWorld => GetComponentInParent<IsoWorld>();
    }

    public class IsoWorld : MonoBehaviour
    {
        public Vector2 IsoToScreen(Vector3 isoPosition)
        {
            return new Vector2(isoPosition.x - isoPosition.y, (isoPosition.x + isoPosition.y) / 2f + isoPosition.z);
        }

        public List<IsoObject> GetIsoObjectsByTag(string isoTag)
        {
            return GetComponentsInChildren<IsoObject>().Where(o => o.CompareTag(isoTag)).ToList();
        }
    }
}
