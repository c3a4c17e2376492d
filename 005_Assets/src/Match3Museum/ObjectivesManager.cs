/*
 * Tracks objectives per story chain, keeping current ones as objects and finished ones as type
 * names. AddObjective subscribes to an objective's events. When an objective finishes,
 * HandleObjectiveFinished unsubscribes, moves its type into the chain's finished list and raises
 * FinishedObjective, then AfterObjectiveFinished. The save manager's and game initializer's events
 * drive HandleSave and HandleLoad, which write out and rebuild both dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;

namespace Match3Museum
{
    /// <summary>
    /// Keeps the current objectives per story chain and the finished ones, saved under
    /// objectives_data (current_quests and finished_quests per chain).
    /// </summary>
    public class ObjectivesManager : IObjectivesManager
    {
        /// <summary>
        /// Lists are created on first use by Get, so a chain may have no entry.
        /// </summary>
        private readonly Dictionary<StoryChainType, List<IObjective>> _currentObjectives = new Dictionary<StoryChainType, List<IObjective>>();
        private readonly Dictionary<StoryChainType, List<string>> _finishedObjectives = new Dictionary<StoryChainType, List<string>>();
        private readonly IProgressConfig _progressConfig;

        public ObjectivesManager(ISaveManager saveManager, IGameInitializator gameInitializator, IProgressConfig progressConfig)
        {
            _progressConfig = progressConfig;
            saveManager.BeforeSavingToRepository += HandleSave;
            // Loading goes through HandleLoad, which rebuilds both dictionaries from the
            // repository.
            gameInitializator.UpdateGameStateFromRepository += HandleLoad;
        }

        public event EventHandler ObjectivesLoaded;
        public event EventHandler<EventArgsGeneric<IObjective>> AddedObjective;
        public event EventHandler<EventArgsGeneric<IObjective>> BeforeStageFinished;
        public event EventHandler<EventArgsGeneric<IObjective>> FinishedObjective;
        public event EventHandler<EventArgsGeneric<IObjective>> AfterObjectiveFinished;

        public IObjective GetCurrentObjective(string objectiveType)
        {
            // Null when no current objective has that type.
            return GetCurrentObjectives().FirstOrDefault(o => o.ObjectiveType == objectiveType);
        }

        public IObjective[] GetCurrentObjectives()
        {
            // Flattened over every chain.
            return _currentObjectives.Values.SelectMany(o => o).ToArray();
        }

        public void AddObjective(IObjective objective, StoryChainType chainType)
        {
            // Creates the chain's list if it is missing.
            Get(_currentObjectives, chainType).Add(objective);
            objective.BeforeStageFinished += HandleBeforeStageFinished;
            objective.ObjectiveFinished += HandleObjectiveFinished;
            AddedObjective?.Invoke(this, new EventArgsGeneric<IObjective>(objective));
        }

        public bool IsObjectiveFinished(string objectiveType)
        {
            // True if any chain lists the type as finished.
            return _finishedObjectives.Values.Any(f => f.Contains(objectiveType));
        }

        public List<string> GetFinishedObjectives()
        {
            return _finishedObjectives.Values.SelectMany(f => f).ToList();
        }

        public void ResetObjective(string objectiveType)
        {
            // Removes the type from every chain's current and finished lists, so
            // IsObjectiveFinished is false for it afterwards.
            foreach (var objectives in _currentObjectives.Values)
            {
                objectives.RemoveAll(o => o.ObjectiveType == objectiveType);
            }
            foreach (var finished in _finishedObjectives.Values)
            {
                finished.Remove(objectiveType);
            }
        }

        private void HandleBeforeStageFinished(object sender, EventArgs e)
        {
            // Relays the event with the objective as payload; the sender is the objective that
            // raised it.
            BeforeStageFinished?.Invoke(this, new EventArgsGeneric<IObjective>((IObjective)sender));
        }

        private void HandleObjectiveFinished(object sender, EventArgs e)
        {
            var objective = (IObjective)sender;
            // A finished objective raises no further stage events, so its handlers are dropped.
            objective.BeforeStageFinished -= HandleBeforeStageFinished;
            objective.ObjectiveFinished -= HandleObjectiveFinished;
            // Finds the chain by the list that holds this objective.
            var chain = _currentObjectives.First(c => c.Value.Contains(objective)).Key;
            _currentObjectives[chain].Remove(objective);
            // The type moves from the chain's current list to its finished list.
            Get(_finishedObjectives, chain).Add(objective.ObjectiveType);
            var args = new EventArgsGeneric<IObjective>(objective);
            FinishedObjective?.Invoke(this, args);
            AfterObjectiveFinished?.Invoke(this, args);
        }

        private void HandleSave(object sender, EventArgsGeneric<IDataRepository> e)
        {
            var current = new DataRepository();
            var finished = new DataRepository();
            foreach (var chain in _currentObjectives)
            {
                // Keyed by the chain's enum name; only Objective instances are written, as their
                // models.
                current.Put(chain.Key.ToString(), chain.Value.OfType<Objective>().Select(o => o.Model));
            }
            foreach (var chain in _finishedObjectives)
            {
                // Finished lists are written as plain type names.
                finished.Put(chain.Key.ToString(), chain.Value);
            }
            var data = new DataRepository();
            data.Put("current_quests", current);
            data.Put("finished_quests", finished);
            e.SomeObject.Put("objectives_data", data);
        }

        private void HandleLoad(object sender, EventArgsGeneric<IDataRepository> e)
        {
            // Cleared first, so a reload replaces the state rather than adding to it.
            _currentObjectives.Clear();
            _finishedObjectives.Clear();
            var data = e.SomeObject.GetNestedRepository("objectives_data");
            var finished = data.GetNestedRepository("finished_quests");
            foreach (var key in finished.Keys.ToList())
            {
                // Chain keys are parsed back from their names; Enum.Parse throws on a name that
                // StoryChainType lacks.
                _finishedObjectives[(StoryChainType)Enum.Parse(typeof(StoryChainType), key)] = finished.Get(key, new List<string>());
            }
            var current = data.GetNestedRepository("current_quests");
            foreach (var key in current.Keys.ToList())
            {
                foreach (var model in current.GetArray<ObjectiveModel>(key))
                {
                    // Going through AddObjective resubscribes the handlers and raises
                    // AddedObjective once per loaded objective, all before ObjectivesLoaded fires.
                    AddObjective(new Objective(model, _progressConfig.GetLevelProgressInfo(model.ObjectiveType)), (StoryChainType)Enum.Parse(typeof(StoryChainType), key));
                }
            }
            ObjectivesLoaded?.Invoke(this, EventArgs.Empty);
        }

        private static List<T> Get<T>(Dictionary<StoryChainType, List<T>> lists, StoryChainType chainType)
        {
            // Returns the chain's list, first adding an empty one when it is absent.
            List<T> list;
            if (!lists.TryGetValue(chainType, out list))
            {
                list = new List<T>();
                lists.Add(chainType, list);
            }
            return list;
        }
    }
}
