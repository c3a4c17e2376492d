/*
 * Tracks which dynamic tiles of each map are still locked and which have been unlocked, and saves
 * the unlocked sets. The constructor subscribes to three events: map load, restore from
 * repository, and before save. On map load, the locked set for that map is rebuilt from its
 * configured dynamic tiles, minus those already unlocked, and IsTileLocked queries that set.
 * UnlockTile moves an index from a map's locked set into its unlocked set. Serialize writes one
 * entry per map listing its unlocked indices, and DeSerialize restores them and removes them from
 * any locked set already built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.scripts.Common;
using Common;
using UnityEngine;
using ISerializableToRepository = Assets.scripts.Common.ISerializableToRepository;

namespace Match3Museum
{
    public class DynamicTilesController : IDynamicTiles, ISerializableToRepository
    {
        private MapNames _currentMap;

        private readonly ILocationMap _locationMap;

        /// <summary>
        /// After a map load this is the same set instance as _tiles[_currentMap], so UnlockTile on
        /// the current map changes IsTileLocked results at once. Before any map load it is empty,
        /// so every index reports unlocked.
        /// </summary>
        private HashSet<int> _currentSettiles = new HashSet<int>();

        private Dictionary<MapNames, HashSet<int>> _tiles = new Dictionary<MapNames, HashSet<int>>();

        private readonly ILocationsConfig _locationsConfig;

        private Dictionary<MapNames, HashSet<int>> _unlocked = new Dictionary<MapNames, HashSet<int>>();

        public DynamicTilesController(ILocationMap locationMap,
            ILocationsConfig locationsConfig,
            ISaveManager  saveManager,
            IGameInitializator gameInitializator)
        {
            _locationMap = locationMap;
            _locationsConfig = locationsConfig;
            _locationMap.MapLoaded += OnMapLoaded;
            gameInitializator.UpdateGameStateFromRepository += OnUpdateGameState;
            saveManager.BeforeSavingToRepository += OnBeforeSaving;
            // Pre-created sets let OnMapLoaded read _unlocked[_currentMap] without a key check.
            InitializeUnLocked();
        }

        public bool IsTileLocked(int index)
        {
            // Only the most recently loaded map is consulted; indices of other maps are never seen
            // here.
            var res = _currentSettiles.Contains(index);
            return res;
        }

        public void UnlockTile(MapNames mapName, int index)
        {
            if (_tiles.ContainsKey(mapName))
            {
                 _tiles[mapName].Remove(index);
            }

            if (!_unlocked.ContainsKey(mapName))
            {
                _unlocked[mapName] = new HashSet<int>();
            }
            _unlocked[mapName].Add(index);
        }

        public void Serialize(IDataRepository rep)
        {
            var items = new List<object>();

            // The list is registered before it is filled, so the repository holds the same list
            // that the loop below populates.
            rep.Put("tiles", items);

            foreach (var item in _unlocked)
            {
                var dic = new Dictionary<string, object>();
                dic.Add("name", item.Key.ToString());
                var array = item.Value.ToArray();
                dic.Add("unlocked", array);
                items.Add(dic);
            }
        }

        public bool DeSerialize(IDataRepository dic)
        {
            List<IDataRepository> tilesData = dic.GetNestedRepositories("tiles");
            for (int i = 0; i < tilesData.Count; i++)
            {
                var repo = tilesData[i];
                var locationName = repo.Get("name", string.Empty);
                if (!string.IsNullOrEmpty(locationName))
                {
                    // A name not defined in MapNames makes Enum.Parse throw, which stops the
                    // restore for this and any later entries.
                    MapNames name = (MapNames)Enum.Parse(typeof(MapNames), locationName);

                    var uniqueItems = repo.Get("unlocked", new List<int>());

                    // Replaces the map's unlocked set rather than merging into it.
                    _unlocked[name] = new HashSet<int>(uniqueItems);

                    if (_tiles.ContainsKey(name))
                    {
                        var rebuild = _tiles[name];
                        for (int j = 0; j < uniqueItems.Count; j++)
                        {
                            rebuild.Remove(uniqueItems[j]);
                        }
                    }
                }
            }
            return true;
        }

        private void InitializeUnLocked()
        {
            var names = Enum.GetValues(typeof(MapNames));
            // Starts at position 1 of GetValues, so the first enum value gets no entry here; with
            // three values, only the second and third get an empty set.
            for (int i = 1; i < names.Length; i++)
            {
                _unlocked[(MapNames) names.GetValue(i)] = new HashSet<int>();
            }
        }

        private void OnUpdateGameState(object sender, EventArgsGeneric<IDataRepository> e)
        {
            var repo = e.SomeObject.GetNestedRepository("tiles");
            DeSerialize(repo);
        }

        private void OnBeforeSaving(object sender, EventArgsGeneric<IDataRepository> e)
        {
            // Stores the controller instance itself under "tiles" rather than a prepared list.
            e.SomeObject.Put("tiles", this);
        }

        private void OnMapLoaded(object sender, EventArgsGeneric<ILocationVisual, MapNames> e)
        {
            _currentMap = e.SomeSecondObject;
            var map = _locationsConfig.GetLocationByName(e.SomeSecondObject);
            if (!_tiles.ContainsKey(_currentMap))
            {
                _tiles[_currentMap] = new HashSet<int>();
            }
            else
            {
                // Clearing means every load rebuilds the locked set from the location config,
                // dropping earlier state for that map.
                _tiles[_currentMap].Clear();
            }

            HashSet<int> unlockedList = _unlocked[_currentMap];
            _currentSettiles = _tiles[_currentMap];
            foreach (var index in map.dynamicTiles)
            {
                if (!unlockedList.Contains(index))
                {
                    AddLockedTile(index);
                }
            }
        }

        private void AddLockedTile(int index)
        {
            if (_tiles[_currentMap].Contains(index))
            {
                // A duplicate index in the config's dynamicTiles list is logged and skipped,
                // leaving one entry.
                Debug.LogError("Tile: " + index + " already exist in collection!");
                return;
            }
            _tiles[_currentMap].Add(index);
        }
    }
}
