using System;
using Fungus;
using UnityEngine;

namespace PortraitSystem
{
    /// <summary>
    /// Config entry naming the dialog background prefab for a location and facing direction.
    /// </summary>
    [Serializable]
    public class DialogBackgroundDescription
    {
        [SerializeField] private MapNames _location;
        [SerializeField] private FacingDirection _direction;
        [SerializeField] private string _prefabName;

        public MapNames Location { get { return _location; } }

        public FacingDirection Direction { get { return _direction; } }

        public string PrefabName { get { return _prefabName; } }
    }
}
