/*
 * Holds interactive-object progress in memory and round-trips it through the save repository:
 * _bought maps each name to its bought improvement indices, _hidden lists hidden names as strings.
 * The save manager's BeforeSavingToRepository writes both, and the initializer's
 * UpdateGameStateFromRepository replaces both, so state held before a load is discarded. Buy and
 * SetVisible change memory, raise their events, and save only when asked; IsVisible combines the
 * hidden list, the config and the bought indices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;

namespace Match3Museum
{
    /// <summary>
    /// Keeps the bought improvement indices of each interactive object, saved under
    /// "bought_interactives", and the hidden objects, saved under "hidden_interactives".
    /// </summary>
    public class InteractiveObjectsController : IInteractiveObjectsController
    {
        private const string SaveKey = "bought_interactives";
        private const string HiddenKey = "hidden_interactives";

        private readonly ISaveManager _saveManager;
        private readonly IInteractivesConfig _interactivesConfig;
        private Dictionary<InteractiveObjectsNames, List<int>> _bought = new Dictionary<InteractiveObjectsNames, List<int>>();
        private List<string> _hidden = new List<string>();

        public InteractiveObjectsController(ISaveManager saveManager, IGameInitializator gameInitializator, IInteractivesConfig interactivesConfig)
        {
            _saveManager = saveManager;
            _interactivesConfig = interactivesConfig;
            _saveManager.BeforeSavingToRepository += HandleBeforeSaving;
            gameInitializator.UpdateGameStateFromRepository += HandleUpdateGameState;
        }

        public event EventHandler<EventArgsGeneric<InteractiveObjectsNames, int>> Bought;
        public event EventHandler<EventArgsGeneric<InteractiveObjectsNames>> Hidden;

        public void Buy(InteractiveObjectsNames name, int improvementIndex, bool isSaveNeeded)
        {
            if (!_bought.TryGetValue(name, out var improvements))
            {
                improvements = _bought[name] = new List<int>();
            }

            // A repeated index is not added twice, but Bought is still raised and the save still
            // runs.
            if (!improvements.Contains(improvementIndex))
            {
                improvements.Add(improvementIndex);
            }
            Bought?.Invoke(this, new EventArgsGeneric<InteractiveObjectsNames, int>(name, improvementIndex));

            if (isSaveNeeded)
            {
                _saveManager.Save();
            }
        }

        public bool IsAnyLevelBought(InteractiveObjectsNames name)
        {
            return _bought.TryGetValue(name, out var improvements) && improvements.Count > 0;
        }

        public bool HasInteractive(InteractiveObjectsNames name)
        {
            return _interactivesConfig.GetDataByName(name) != null;
        }

        public bool IsVisible(InteractiveObjectsNames name, int improvementIndex = 0)
        {
            var data = _interactivesConfig.GetDataByName(name);
            // Hidden names are never visible; otherwise a name with no config or no improvements
            // is, and any other needs this index bought. E.g. three improvements with [0, 2]
            // bought: IsVisible(name) is true, IsVisible(name, 1) false.
            return !_hidden.Contains(name.ToString()) && (data == null || data.Improvements.Count == 0
                || _bought.TryGetValue(name, out var improvements) && improvements.Contains(improvementIndex));
        }

        public void SetVisible(InteractiveObjectsNames name, bool visible, bool isSaveNeeded)
        {
            // Removing first means a repeated hide does not add a second entry; showing only
            // removes and raises nothing.
            _hidden.Remove(name.ToString());
            if (!visible)
            {
                _hidden.Add(name.ToString());
                // Hidden is raised on every hide call, even when the name was already hidden.
                Hidden?.Invoke(this, new EventArgsGeneric<InteractiveObjectsNames>(name));
            }

            if (isSaveNeeded)
            {
                _saveManager.Save();
            }
        }

        public void ResetAll()
        {
            // Resets clear memory only: no event is raised and nothing is saved.
            _bought.Clear();
            _hidden.Clear();
        }

        public void ResetInteractives(InteractiveObjectsNames[] names)
        {
            foreach (var name in names)
            {
                _bought.Remove(name);
                _hidden.Remove(name.ToString());
            }
        }

        /// <summary>
        /// One option per improvement of the config, none bought; the first can be bought.
        /// </summary>
        public List<InteractiveObjectOptionInfo> GetDefaultOptionsForInteractive(InteractiveObjectsNames name)
        {
            var data = _interactivesConfig.GetDataByName(name);
            // E.g. three improvements give (false, true), (false, false), (false, false); a name
            // missing from the config gives an empty list.
            return data == null ? new List<InteractiveObjectOptionInfo>() : data.Improvements.Select((improvement, index) => new InteractiveObjectOptionInfo(false, index == 0)).ToList();
        }

        private void HandleBeforeSaving(object sender, EventArgsGeneric<IDataRepository> e)
        {
            var repository = new DataRepository();
            foreach (var pair in _bought)
            {
                // Each name's indices go into a nested repository keyed by the enum's ToString.
                repository.Put(pair.Key.ToString(), pair.Value);
            }

            e.SomeObject.Put(SaveKey, repository);
            e.SomeObject.Put(HiddenKey, _hidden);
        }

        private void HandleUpdateGameState(object sender, EventArgsGeneric<IDataRepository> e)
        {
            _bought = new Dictionary<InteractiveObjectsNames, List<int>>();
            // A missing key yields an empty list, so a save without it loads with nothing hidden.
            _hidden = e.SomeObject.Get(HiddenKey, new List<string>());
            var repository = e.SomeObject.GetNestedRepository(SaveKey);
            foreach (var key in repository.GetRawDictionary().Keys)
            {
                // Keys that fail Enum.TryParse are skipped rather than throwing.
                if (Enum.TryParse(key, out InteractiveObjectsNames name))
                {
                    _bought[name] = repository.Get(key, new List<int>());
                }
            }
        }
    }
}
