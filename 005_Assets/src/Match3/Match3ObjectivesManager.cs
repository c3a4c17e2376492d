using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Common;

namespace Match3
{
    /// <summary>
    /// Builds the objectives of each loaded level from its file and follows their counts.
    /// </summary>
    public class Match3ObjectivesManager : IMatch3ObjectivesManager
    {
        private readonly IPoolManager _poolManager;
        private readonly ILevelConfig _levelConfig;
        private List<IMatch3Objective> _objectives = new List<IMatch3Objective>();

        public event EventHandler ProgressChanged;

        public Match3ObjectivesManager(IPoolManager poolManager, ILevelConfig levelConfig, ILevelDownloadingManager levelDownloadingManager)
        {
            _poolManager = poolManager;
            _levelConfig = levelConfig;
            levelDownloadingManager.AfterLevelLoaded += HandleAfterLevelLoaded;
        }

        public bool IsAllObjectivesDone => _objectives.Count > 0 && _objectives.All(o => o.IsDone);

        public ReadOnlyCollection<IMatch3Objective> GetObjectives()
        {
            return _objectives.AsReadOnly();
        }

        private void HandleAfterLevelLoaded(object sender, EventArgs e)
        {
            _objectives.ForEach(o => o.Stop());
            _objectives = _levelConfig.Objectives.Select(o => (IMatch3Objective)_poolManager.Create<MoveItemsObjective>(o.Value, o.Key)).ToList();
            foreach (var objective in _objectives)
            {
                objective.Changed += (s, a) => ProgressChanged?.Invoke(this, EventArgs.Empty);
                objective.Run();
            }
        }
    }
}
