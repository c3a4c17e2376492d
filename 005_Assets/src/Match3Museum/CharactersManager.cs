/*
 * Keeps saved character records for every map, one string-keyed dictionary per character. It also
 * keeps the scene objects spawned from the loaded map's records, each with its own idle
 * controller. Loading a map spawns that map's records. Destroying a map first writes the
 * characters' positions and facings back into the records, then stops their idle controllers and
 * forgets the objects. Saving also writes current places back before the records go under the save
 * key, and loading game state replaces the records wholesale. Adding to the save replaces any
 * record with the same map and name, and it spawns at once if that map is loaded.
 */
using System.Collections.Generic;
using System.Linq;
using Common;
using Fungus;
using IsoTools;
using UnityEngine;

namespace Match3Museum
{
    /// <summary>
    /// Saves the characters of each map under "characters" and creates the loaded map's ones at
    /// their saved places, dressed in the prefab the wardrobe puts in place of theirs. A character
    /// of the models config that the story names and the map lacks joins the map (and the save).
    /// Each placed character has an idle controller with its idles from the idle config.
    /// </summary>
    public class CharactersManager : ICharactersManager
    {
        private const string SaveKey = "characters";

        private readonly ILocationMap _locationMap;
        private readonly IResourcesManager _resourcesManager;
        private readonly ICharactersCustomizationManager _customizationManager;
        private readonly ICharacterModels _characterModels;
        private readonly ICharactersIdleAnimationsConfig _idleAnimationsConfig;
        private readonly ITimersManager _timersManager;
        private readonly IFlowchart _flowchart;
        /// <summary>
        /// Each record holds the keys map, prefab, name, direction, x, y, idle, scale and speed,
        /// and the list covers all maps, not only the loaded one.
        /// </summary>
        private readonly List<Dictionary<string, object>> _saved = new List<Dictionary<string, object>>();
        /// <summary>
        /// This only holds objects spawned for the currently loaded map.
        /// </summary>
        private readonly List<EntityController> _characters = new List<EntityController>();
        /// <summary>
        /// The key is the object instance, and StopIdles is the only place that removes entries.
        /// </summary>
        private readonly Dictionary<EntityController, IIdleActionsController> _idleControllers = new Dictionary<EntityController, IIdleActionsController>();

        public CharactersManager(ILocationMap locationMap, IResourcesManager resourcesManager,
            ICharactersCustomizationManager customizationManager, ICharacterModels characterModels, ISaveManager saveManager,
            IGameInitializator gameInitializator, ICharactersIdleAnimationsConfig idleAnimationsConfig, ITimersManager timersManager, IFlowchart flowchart)
        {
            _idleAnimationsConfig = idleAnimationsConfig;
            _timersManager = timersManager;
            _flowchart = flowchart;
            _characterModels = characterModels;
            _locationMap = locationMap;
            _resourcesManager = resourcesManager;
            _customizationManager = customizationManager;
            _locationMap.MapLoaded += (sender, e) => SpawnSaved(e.SomeSecondObject);
            _locationMap.MapDestroyed += (sender, e) =>
            {
                // KeepPlaces reads _characters, so it has to run before the list is cleared. Every
                // listed character is expected to have a record for this map. The objects are not
                // destroyed here.
                KeepPlaces(e.SomeSecondObject);
                StopIdles(_characters);
                _characters.Clear();
            };
            // Dress skips any character whose skin already matches its overridden prefab name, so
            // only the changed ones are rebuilt.
            _customizationManager.CustomizationChanged += (sender, e) => _characters.ForEach(Dress);
            saveManager.BeforeSavingToRepository += HandleBeforeSaving;
            gameInitializator.UpdateGameStateFromRepository += HandleUpdateGameState;
        }

        public IEntityController GetCharacterByName(string characterName)
        {
            // When a map is loaded, a character that is missing from it but known to the models
            // config is added with defaults: prefab same as its name, facing Bottom, at the
            // origin, with no idle key, scale 1 and speed 5. AddInSave spawns it right away, so
            // the lookup below finds it. An unknown name gives null.
            if (_locationMap.IsLoaded() && _characters.All(c => c.CharacterName != characterName) && _characterModels.GetModelByName(characterName) != null)
            {
                AddInSave(_locationMap.GetLoadedMapName(), characterName, characterName, CharacterDirection.Bottom, Vector3.zero, string.Empty, 1f, 5f);
            }
            return _characters.FirstOrDefault(c => c.CharacterName == characterName);
        }

        public IIdleActionsController GetIdleController(string characterName)
        {
            return _idleControllers.Where(p => p.Key.CharacterName == characterName).Select(p => p.Value).FirstOrDefault();
        }

        public void Remove(int id)
        {
            // The list is copied because RemoveFromSave removes from _characters. Removal goes by
            // name, so every character on the map sharing that name goes too.
            foreach (var character in _characters.Where(c => c.ID == id).ToList())
            {
                RemoveFromSave(_locationMap.GetLoadedMapName(), character.CharacterName);
            }
        }

        public void RemoveAll()
        {
            // This drops the records of every map, not just the loaded one.
            _saved.Clear();
            StopIdles(_characters);
            _characters.ForEach(c => Object.Destroy(c.gameObject));
            _characters.Clear();
        }

        public void AddInSave(MapNames map, string prefabName, string characterName, CharacterDirection direction,
            Vector3 position, string idleStateKey, float scale, float speed)
        {
            // Clearing first keeps at most one record per map and name. It also destroys a spawned
            // character of that name before a fresh one is spawned.
            RemoveFromSave(map, characterName);
            var data = new Dictionary<string, object>
            {
                { "map", map.ToString() }, { "prefab", prefabName }, { "name", characterName }, { "direction", (int)direction },
                { "x", position.x }, { "y", position.y }, { "idle", idleStateKey }, { "scale", scale }, { "speed", speed }
            };
            _saved.Add(data);
            if (_locationMap.IsLoaded() && _locationMap.GetLoadedMapName() == map)
            {
                Spawn(data);
            }
        }

        public void RemoveFromSave(MapNames map, string characterName)
        {
            // Maps are matched by their ToString text, since that is how the records store them.
            _saved.RemoveAll(d => (string)d["map"] == map.ToString() && (string)d["name"] == characterName);
            // Only the records are touched unless this map is the loaded one.
            if (_locationMap.GetLoadedMapName() == map)
            {
                foreach (var character in _characters.Where(c => c.CharacterName == characterName).ToList())
                {
                    StopIdles(new[] { character });
                    _characters.Remove(character);
                    Object.Destroy(character.gameObject);
                }
            }
        }

        private void SpawnSaved(MapNames map)
        {
            // Earlier objects are forgotten and their idles stopped, but they are not destroyed
            // here.
            StopIdles(_characters);
            _characters.Clear();
            foreach (var data in _saved.Where(d => (string)d["map"] == map.ToString()))
            {
                Spawn(data);
            }
        }

        private void Spawn(Dictionary<string, object> data)
        {
            var character = new GameObject((string)data["name"]).AddComponent<EntityController>();
            character.gameObject.AddComponent<IsoObject>();
            character.transform.SetParent(_locationMap.Transform, false);
            // Convert is used instead of an unboxing cast, so a number stored as another type,
            // such as a double 5.0 or an int 1, still reads as a float.
            character.transform.localScale = Vector3.one * System.Convert.ToSingle(data["scale"]);
            character.CharacterName = (string)data["name"];
            character.PrefabName = (string)data["prefab"];
            character.Speed = System.Convert.ToSingle(data["speed"]);
            // The saved place has only x and y, so z starts at 0. Move also cancels any pending
            // walk.
            character.Move(new Vector3(System.Convert.ToSingle(data["x"]), System.Convert.ToSingle(data["y"])));
            // The direction is stored as an int and turned back into the enum here.
            character.Rotate((CharacterDirection)System.Convert.ToInt32(data["direction"]), false);
            Dress(character);
            _characters.Add(character);
            var idleController = new IdleActionsController(_idleAnimationsConfig.GetIdleAnimations(character.CharacterName), character, _timersManager, _flowchart);
            _idleControllers[character] = idleController;
            idleController.StartGenerateActions();
            idleController.IdleUniqueId = (string)data["idle"];
        }

        private void StopIdles(IEnumerable<EntityController> characters)
        {
            // The list is copied because entries are removed from the dictionary during the loop.
            // Characters without a controller are skipped.
            foreach (var character in characters.Where(_idleControllers.ContainsKey).ToList())
            {
                _idleControllers[character].Stop();
                _idleControllers.Remove(character);
            }
        }

        private void Dress(EntityController character)
        {
            var skin = _customizationManager.GetOverriddenPrefabName(character.PrefabName);
            if (character.Skin != null && character.Skin.name == skin)
            {
                return;
            }
            if (character.Skin != null)
            {
                Object.Destroy(character.Skin);
            }
            // The instance is renamed to the plain skin name, because Unity adds "(Clone)" to
            // instantiated names. The equality check above relies on that name to spot an
            // unchanged skin.
            character.Skin = Object.Instantiate(_resourcesManager.LoadResource<GameObject>(skin), character.transform);
            character.Skin.name = skin;
        }

        /// <summary>
        /// The characters on the map are kept where they stand now.
        /// </summary>
        private void KeepPlaces(MapNames map)
        {
            foreach (var character in _characters)
            {
                // First throws if a character has no matching record on this map.
                var data = _saved.First(d => (string)d["map"] == map.ToString() && (string)d["name"] == character.CharacterName);
                data["x"] = character.Position.x;
                data["y"] = character.Position.y;
                data["direction"] = (int)character.Direction;
            }
        }

        private void HandleBeforeSaving(object sender, EventArgsGeneric<IDataRepository> e)
        {
            // Places are written back first, so the saved x, y and direction match where the
            // characters stand now.
            KeepPlaces(_locationMap.GetLoadedMapName());
            e.SomeObject.Put(SaveKey, _saved.Select(d => (object)d));
        }

        private void HandleUpdateGameState(object sender, EventArgsGeneric<IDataRepository> e)
        {
            _saved.Clear();
            // Only dictionary entries are kept and anything else is dropped. A missing key gives
            // an empty list.
            _saved.AddRange(e.SomeObject.Get(SaveKey, new List<object>()).OfType<Dictionary<string, object>>());
        }
    }
}
