/*
 * Keeps the serialized list of Location entries and a dictionary built from it, keyed by each
 * entry's Name. Awake builds the dictionary, and GetLocationByName rebuilds it when it is empty.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Common
{
    public class LocationsConfig : ScriptableObject, ILocationsConfig
    {
        #region public
        [SerializeField]
        public List<Location> locations = new List<Location>();
        #endregion

        #region private
        private Dictionary<MapNames, Location> dicLocations = new Dictionary<MapNames, Location>();
        #endregion

                #region Mono
        /// <summary>
        /// Awake
        /// </summary>
        private void Awake()
        {
            Initialize();
        }
        #endregion

        /// <summary>
        /// Copies the dictionary's keys without rebuilding it first, so it returns an empty array
        /// until Initialize has run.
        /// </summary>
        public MapNames[] GetLocations()
        {
            MapNames[] array = new MapNames[dicLocations.Count];
            dicLocations.Keys.CopyTo(array, 0);
            return array;
        }

        /// <summary>
        /// Gets the location by name.
        /// </summary>
        /// <returns>The location by name.</returns>
        /// <param name="name">Name.</param>
        public Location GetLocationByName(MapNames name)
        {
			if (dicLocations.Count == 0) {
				Initialize ();
			}

            if (dicLocations.ContainsKey (name)) {
				return dicLocations [name];
			} else {
				// An unknown name throws instead of returning null.
				throw new UnityException ("Key not exists: " + name.ToString());
			}
        }

        /// <summary>
        /// Initialize this instance.
        /// </summary>
        public void Initialize()
        {
            // Each Location is initialized before it is indexed. Clearing first lets repeated
            // calls rebuild the dictionary, but a repeated Name within the list makes Add throw.
            dicLocations.Clear();
            foreach (var location in locations)
            {
                location.Initialize();
                dicLocations.Add(location.Name, location);
            }
        }
    }

}
