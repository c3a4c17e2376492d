using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Common
{
    /// <summary>
    /// One map of the locations config: its tile grid (offset in units, tile size in pixels at
    /// pixelsPerUnit), the tiles walled off, the tiles locked until unlocked, the named character
    /// points, and the places of its interactive objects and ghost points (their name is the object
    /// or the hall).
    /// </summary>
    [Serializable]
    public class Location
    {
        public MapNames name;
        public Vector3 offset;
        public int tileWidth;
        public int tileHeight;
        public int countTilesX;
        public int countTilesY;
        public float pixelsPerUnit = 100f;
        public List<int> walls = new List<int>();
        public List<int> dynamicTiles = new List<int>();
        public List<SpawnPoint> spawnPoints = new List<SpawnPoint>();
        public List<SpawnPoint> interactives = new List<SpawnPoint>();
        public List<SpawnPoint> ghostPoints = new List<SpawnPoint>();

        private Dictionary<string, SpawnPoint> _spawnPoints = new Dictionary<string, SpawnPoint>();

        public MapNames Name => name;

        public void Initialize()
        {
            _spawnPoints = spawnPoints.ToDictionary(p => p.name);
        }

        public SpawnPoint GetSpawnPoint(string pointName)
        {
            if (!_spawnPoints.TryGetValue(pointName, out var point))
            {
                throw new UnityException("Spawn point not exists: " + pointName + " on " + name);
            }
            return point;
        }
    }
}
