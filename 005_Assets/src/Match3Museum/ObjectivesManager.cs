using System;
using System.Collections.Generic;
using System.Linq;
using Common;

namespace Match3Museum
{
    public class ObjectivesManager : IObjectivesManager
    {
        private readonly Dictionary<StoryChainType, List<IObjective>> _currentObjectives = new Dictionary<StoryChainType, List<IObjective>>();

        public event EventHandler<EventArgsGeneric<IObjective>> AddedObjective;

        public IObjective GetCurrentObjective(string objectiveType)
        {
            return _currentObjectives.Values.SelectMany(o => o).FirstOrDefault(o => o.ObjectiveType == objectiveType);
        }

        public void AddObjective(IObjective objective, StoryChainType chainType)
        {
            List<IObjective> objectives;
            if (!_currentObjectives.TryGetValue(chainType, out objectives))
            {
                objectives = new List<IObjective>();
                _currentObjectives.Add(chainType, objectives);
            }
            objectives.Add(objective);
            AddedObjective?.Invoke(this, new EventArgsGeneric<IObjective>(objective));
        }
    }
}
