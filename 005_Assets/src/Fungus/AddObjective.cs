using System.Collections.Generic;
using Match3Museum;
using UnityEngine;

namespace Fungus
{
    /// <summary>
    /// Gives the player the objective with the stages its progress config lists, unless it is
    /// already current or finished, and continues at once.
    /// </summary>
    [CommandInfo("Narrative",
                 "Add Objective",
                 "Add Objective")]
    [AddComponentMenu("")]
    public class AddObjective : Command
    {
        [SerializeField]
        private string _objectiveType;

        public override void OnEnter()
        {
            var objectivesManager = GetFlowchart().GetInterface<IObjectivesManager>();
            var progressInfo = GetFlowchart().GetInterface<IProgressConfig>().GetLevelProgressInfo(_objectiveType);
            if (!objectivesManager.IsObjectiveFinished(_objectiveType) && objectivesManager.GetCurrentObjective(_objectiveType) == null)
            {
                objectivesManager.AddObjective(new Objective(new ObjectiveModel(_objectiveType, new List<ObjectiveStageData>()), progressInfo), progressInfo.ChainType);
            }
            Continue();
        }
    }
}
