using System;
using System.Collections.Generic;
using Common;

namespace Match3Museum
{
    /// <summary>
    /// Keeps the bought improvement indices of each interactive object, saved under
    /// "bought_interactives".
    /// </summary>
    public class InteractiveObjectsController : IInteractiveObjectsController
    {
        private const string SaveKey = "bought_interactives";

        private readonly ISaveManager _saveManager;
        private Dictionary<InteractiveObjectsNames, List<int>> _bought = new Dictionary<InteractiveObjectsNames, List<int>>();

        public InteractiveObjectsController(ISaveManager saveManager, IGameInitializator gameInitializator)
        {
            _saveManager = saveManager;
            _saveManager.BeforeSavingToRepository += HandleBeforeSaving;
            gameInitializator.UpdateGameStateFromRepository += HandleUpdateGameState;
        }

        public void Buy(InteractiveObjectsNames name, int improvementIndex, bool isSaveNeeded)
        {
            if (!_bought.TryGetValue(name, out var improvements))
            {
                improvements = _bought[name] = new List<int>();
            }

            if (!improvements.Contains(improvementIndex))
            {
                improvements.Add(improvementIndex);
            }

            if (isSaveNeeded)
            {
                _saveManager.Save();
            }
        }

        private void HandleBeforeSaving(object sender, EventArgsGeneric<IDataRepository> e)
        {
            var repository = new DataRepository();
            foreach (var pair in _bought)
            {
                repository.Put(pair.Key.ToString(), pair.Value);
            }

            e.SomeObject.Put(SaveKey, repository);
        }

        private void HandleUpdateGameState(object sender, EventArgsGeneric<IDataRepository> e)
        {
            _bought = new Dictionary<InteractiveObjectsNames, List<int>>();
            var repository = e.SomeObject.GetNestedRepository(SaveKey);
            foreach (var key in repository.GetRawDictionary().Keys)
            {
                if (Enum.TryParse(key, out InteractiveObjectsNames name))
                {
                    _bought[name] = repository.Get(key, new List<int>());
                }
            }
        }
    }
}
