/*
 * Replays the main story's flowchart up to each initialization block to work out which characters
 * each map should hold, then corrects saved character lists to match. DetectCharactersDiscrepancy
 * runs once and fills per-map remove and create lists. CleanCharacters applies the removals, gated
 * by a server variable and by a done flag that is persisted in the save. SpawnAbsentCharacters
 * adds the pending characters to the save at their location's spawn points.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Common;
using UnityEngine;
using DG.Tweening;
using UnityEngine.Purchasing.MiniJSON;

namespace Match3Museum
{
    public class FlowchartCharactersFixManager : IFlowchartCharactersFixManager
    {
        private readonly Fungus.IFlowchart _flowchart;
        private readonly ICharactersManager _charactersManager;
        private readonly IServerVariablesLoader _serverVariablesLoader;
        private readonly Common.ILocationsConfig _locationsConfig;
        private readonly Assets.scripts._ipml.Flowchart.TransitionGraph.IFlowchartTransitionGraphConfig _flowchartGraph;
        private readonly Common.IFlowchartCommandsConfig _flowchartCommandsConfig;
        /// <summary>
        /// _cleaningDone travels with the save, so a finished cleaning is not repeated after a
        /// reload; _analyzeFinished lives in memory only and limits the replay to once per
        /// instance.
        /// </summary>
        private bool _cleaningDone;
        private bool _analyzeFinished;

        /// <summary>
        /// A name sits in at most one of the two lists for a given map, because removing cancels a
        /// pending create and creating cancels a pending removal.
        /// </summary>
        private readonly Dictionary<MapNames, List<string>> _charactersToRemove = new Dictionary<MapNames, List<string>>();
        private readonly Dictionary<MapNames, List<FlowchartCharacterInfo>> _charactersToCreate = new Dictionary<MapNames, List<FlowchartCharacterInfo>>();

        public FlowchartCharactersFixManager(Fungus.IFlowchart flowchart, ICharactersManager charactersManager,
            IServerVariablesLoader serverVariablesLoader, IGameInitializator gameInitializator, ISaveManager saveManager,
            Common.ILocationsConfig locationsConfig,
            Assets.scripts._ipml.Flowchart.TransitionGraph.IFlowchartTransitionGraphConfig flowchartGraph,
            Common.IFlowchartCommandsConfig flowchartCommandsConfig)
        {
            _flowchart = flowchart;
            _charactersManager = charactersManager;
            _serverVariablesLoader = serverVariablesLoader;
            _locationsConfig = locationsConfig;
            _flowchartGraph = flowchartGraph;
            _flowchartCommandsConfig = flowchartCommandsConfig;

            // The flag is read when game state is loaded from the repository and written before
            // each save.
            gameInitializator.UpdateGameStateFromRepository += HandleUpdateGameState;
            saveManager.BeforeSavingToRepository += HandleBeforeSaving;
        }

        private void HandleBeforeSaving(object sender, Common.EventArgsGeneric<IDataRepository> e)
        {
            e.SomeObject.Put("cleaning_done", _cleaningDone);
        }

        private void HandleUpdateGameState(object sender, Common.EventArgsGeneric<IDataRepository> e)
        {
            _cleaningDone = e.SomeObject.Get("cleaning_done", false);
        }

        public void DetectCharactersDiscrepancy()
        {
            // Both public entry points call this method; the first call fills the lists and later
            // calls reuse them.
            if (_analyzeFinished) return;

            var initBlocks = _flowchart.GetInitializationBlocksInfo(StoryChainType.Main);
            foreach (var firstBlockInfo in initBlocks)
            {
                var blockName = firstBlockInfo.BlockName;
                // The list starts with the entry block and grows backwards through its
                // predecessors, so it is ordered from newest to oldest.
                var blocks = new List<FlowchartBlockInfo>() { _flowchartCommandsConfig.GetBlockByName(blockName) };

                // Собираем все блоки, из которых можно добраться до первого нужного блока
                while (!string.IsNullOrEmpty(blockName))
                {
                    var itemInfo = _flowchartGraph.GetPrevNode(blockName);
                    blockName = itemInfo == null ? string.Empty : itemInfo.Block;

                    if (!string.IsNullOrEmpty(blockName))
                        blocks.Add(_flowchartCommandsConfig.GetBlockByName(blockName));
                }

                // Map tracking restarts at general_museum for each initialization block, so
                // commands seen before any map load are recorded under general_museum.
                var lastMap = MapNames.general_museum;
                var prevMap = MapNames.general_museum;

                // Walking from the end replays blocks from the earliest ancestor forward. Example:
                // if A leads to B and B leads to entry block C with Index 3, the list is [C, B,
                // A]; the loop runs all of A, then all of B, then commands 0 to 2 of C.
                for (var i = blocks.Count - 1; i >= 0; i--)
                {
                    var j = 0;
                    // In the entry block only the commands before its Index count; every other
                    // block is replayed in full.
                    var commandsCount = blocks[i].BlockName == firstBlockInfo.BlockName ? firstBlockInfo.Index :
                        blocks[i].CommandsCount;

                    while (j < commandsCount)
                    {
                        var command = blocks[i].GetCommandAt(j);
                        if (!command.Enabled)
                        {
                            j++;
                            continue;
                        }

                        switch (command.CommandType)
                        {
                            case FlowchartCommandInfoType.LoadMap:
                                // A second parameter of 0 also makes this map the one that
                                // LoadCurrentStoryLocation returns to.
                                var map = (MapNames)int.Parse(command.Parameters[0]);
                                lastMap = map;

                                var afterStorySkipping = int.Parse(command.Parameters[1]) == 0;
                                if (afterStorySkipping)
                                    prevMap = map;

                                break;
                            // Flying to general_museum leaves lastMap unchanged, so the commands
                            // that follow still attach to the previous story map.
                            case FlowchartCommandInfoType.FlyToNewLocation:
                                var newMap = (MapNames)int.Parse(command.Parameters[0]);
                                if (newMap != MapNames.general_museum)
                                    lastMap = newMap;
                                break;
                            case FlowchartCommandInfoType.LoadCurrentStoryLocation:
                                // Returns to the map of the last LoadMap whose second parameter
                                // was 0; if no such load was seen, lastMap stays as it is.
                                if (prevMap != MapNames.general_museum)
                                    lastMap = prevMap;
                                break;
                            case FlowchartCommandInfoType.RemoveCharacter:
                                InternalRemoveCharacter(lastMap, command.Parameters[0]);
                                break;
                            case FlowchartCommandInfoType.SpawnCharacter:
                                // The parameters are, in order: name, prefab, spawn point,
                                // direction as an int, scale and speed. The floats use the
                                // invariant culture, so "1.5" parses the same under locales that
                                // use a decimal comma. The idle key starts empty until a later
                                // UpdateIdleAnimationState sets it.
                                var mapName = lastMap;
                                InternalCreateCharacter(mapName,
                                    new FlowchartCharacterInfo(command.Parameters[0], command.Parameters[1]) { PointName = command.Parameters[2],
                                        Direction = (CharacterDirection)int.Parse(command.Parameters[3]),
                                        Scale = float.Parse(command.Parameters[4], CultureInfo.InvariantCulture), Speed = float.Parse(command.Parameters[5], CultureInfo.InvariantCulture),
                                        IdleStateKey = string.Empty});
                                break;
                            case FlowchartCommandInfoType.CharacterCommand:
                                foreach (var parameter in command.Parameters)
                                {
                                    // Each parameter is a JSON object whose n, p and d entries
                                    // give the name, point and direction. Because d goes through
                                    // ToString, both a JSON number and a numeric string parse.
                                    var json = Json.Deserialize(parameter) as Dictionary<string, object>;

                                    InternalCharacterAction(lastMap, json["n"].ToString(), json["p"].ToString(),
                                        (CharacterDirection)int.Parse(json["d"].ToString()));
                                }
                                break;

                            case FlowchartCommandInfoType.ChangeCharacterPosition:
                                InternalCharacterAction(lastMap, command.Parameters[0], command.Parameters[1],
                                    (CharacterDirection)int.Parse(command.Parameters[2]));
                                break;

                            case FlowchartCommandInfoType.UpdateIdleAnimationState:
                                InternalCharacterAnimation(lastMap, command.Parameters[0], command.Parameters[1]);
                                break;
                        }

                        j++;
                    }
                }
            }

            _analyzeFinished = true;
        }

        /// <summary>
        /// Queues a removal once per name and drops any create queued earlier on this map, so a
        /// spawn followed by a removal leaves the character absent.
        /// </summary>
        private void InternalRemoveCharacter(MapNames map, string characterName)
        {
            if (!_charactersToRemove.ContainsKey(map))
                _charactersToRemove[map] = new List<string>();

            if (!_charactersToRemove[map].Contains(characterName))
                _charactersToRemove[map].Add(characterName);

            if (_charactersToCreate.ContainsKey(map) && _charactersToCreate[map].Any(i => i.CharacterName == characterName))
                _charactersToCreate[map].RemoveAll(i => i.CharacterName == characterName);
        }

        /// <summary>
        /// Cancels a pending removal and replaces any earlier create for the same name, so the data
        /// from the latest spawn wins.
        /// </summary>
        private void InternalCreateCharacter(MapNames map, FlowchartCharacterInfo character)
        {
            if (_charactersToRemove.ContainsKey(map) && _charactersToRemove[map].Contains(character.CharacterName))
                _charactersToRemove[map].Remove(character.CharacterName);

            if (!_charactersToCreate.ContainsKey(map))
                _charactersToCreate[map] = new List<FlowchartCharacterInfo>();

            _charactersToCreate[map].RemoveAll(i => i.CharacterName == character.CharacterName);
            _charactersToCreate[map].Add(character);
        }

        /// <summary>
        /// Only a character pending creation on this map is moved. The info object is edited in
        /// place, so the eventual spawn uses the final point and direction.
        /// </summary>
        private void InternalCharacterAction(MapNames map, string characterName, string pointName, CharacterDirection direction)
        {
            if (!_charactersToCreate.ContainsKey(map)) return;
            if (_charactersToCreate[map].All(i => i.CharacterName != characterName)) return;

            var characterInfo = _charactersToCreate[map].FirstOrDefault(c => c.CharacterName == characterName);
            characterInfo.PointName = pointName;
            characterInfo.Direction = direction;
        }

        /// <summary>
        /// Follows the same rule as InternalCharacterAction: only a pending create on this map
        /// receives the idle key.
        /// </summary>
        private void InternalCharacterAnimation(MapNames map, string characterName, string idleAnimationKey)
        {
            if (!_charactersToCreate.ContainsKey(map)) return;
            if (_charactersToCreate[map].All(i => i.CharacterName != characterName)) return;

            var characterInfo = _charactersToCreate[map].First(c => c.CharacterName == characterName);
            characterInfo.IdleStateKey = idleAnimationKey;
        }

        /// <summary>
        /// If server variables are not loaded yet, the work is deferred to the VariablesLoaded
        /// event. Cleaning runs only when the server allows it and it has not run before.
        /// </summary>
        public void CleanUnusedCharacters()
        {
            var needToClean = ParseServerVariables();
            if (needToClean == null)
            {
                _serverVariablesLoader.VariablesLoaded += DoWhenServerVariablesGot;
                return;
            }


            if (needToClean.Value && !_cleaningDone)
            {
                CleanCharacters();
                _cleaningDone = true;
            }
        }

        private void DoWhenServerVariablesGot(object sender, EventArgsGeneric<IDataRepository> e)
        {
            // Unsubscribing first means the handler reacts to one load only.
            _serverVariablesLoader.VariablesLoaded -= DoWhenServerVariablesGot;

            var needToClean = ParseServerVariables();
            if (needToClean != null && needToClean.Value && !_cleaningDone)
            {
                CleanCharacters();
                _cleaningDone = true;
            }
        }

        /// <summary>
        /// Null means the variables are not available yet. Otherwise it returns the server value,
        /// which defaults to false when the key is absent.
        /// </summary>
        private bool? ParseServerVariables()
        {
            if (_serverVariablesLoader.Variables == null)
                return null;

            return _serverVariablesLoader.Variables.Get("characters_cleaning_allowed", false);
        }

        private void CleanCharacters()
        {
            DetectCharactersDiscrepancy();

            foreach (var mapName in _charactersToRemove.Keys)
            {
                foreach (var characterName in _charactersToRemove[mapName])
                {
                    _charactersManager.RemoveFromSave(mapName, characterName);
                }
            }
        }

        /// <summary>
        /// Does not check the server flag or _cleaningDone; it adds every character the replay left
        /// pending.
        /// </summary>
        public void SpawnAbsentCharacters()
        {
            DetectCharactersDiscrepancy();

            foreach (var mapName in _charactersToCreate.Keys)
            {
                // The location is looked up lazily, once per map, and only for maps with at least
                // one pending character.
                Location location = null;
                foreach (var item in _charactersToCreate[mapName])
                {
                    if (location == null)
                        location = _locationsConfig.GetLocationByName(mapName);
                    var point = location.GetSpawnPoint(item.PointName);

                    _charactersManager.AddInSave(mapName, item.PrefabName, item.CharacterName, item.Direction,
                        point.position, item.IdleStateKey, item.Scale, item.Speed);
                }
            }
        }
    }
}
