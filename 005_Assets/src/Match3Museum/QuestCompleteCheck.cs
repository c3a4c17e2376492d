/*
 * Passes when the finished objectives satisfy the check data through PassedWithList and the
 * flowchart is also in its resting state. It re-evaluates when an objective finishes or the
 * resting state changes.
 */
using System.Collections.Generic;
using System.Linq;
using Common;
using Fungus;
using UnityEngine;

namespace Match3Museum
{
	public class QuestCompleteCheck : CheckBase
	{
		private readonly IObjectivesManager _objectivesManager;
		private readonly IFlowchart _flowchart;
        
		public QuestCompleteCheck(CheckData checkData, IObjectivesManager objectivesManager, IFlowchart flowchart) : base(checkData)
		{
			_objectivesManager = objectivesManager;
			_flowchart = flowchart;
		}

		private void DoWhenRestingStateChanged(object sender, EventArgsGeneric<bool> e)
		{   
			OnChanged();
		}
		
		private void DoWhenObjectiveFinished(object sender, EventArgsGeneric<IObjective> e)
		{   
			OnChanged();
		}

		public override bool Passed()
		{
			// Each objective is cast to object to fill the List<object> given to PassedWithList,
			// and a fresh list is built on every call.
			List<object> finishedObjectives = _objectivesManager.GetFinishedObjectives().Select(s => (object) s).ToList();
			// The && short-circuits, so the resting state is read only when the list test passes.
			return PassedWithList(finishedObjectives) && _flowchart.IsInRestingState();
		}

		public override void Subscribe()
		{
			_flowchart.RestingStateChanged += DoWhenRestingStateChanged;
			_objectivesManager.AfterObjectiveFinished += DoWhenObjectiveFinished;
		}

		public override void Unsubscribe()
		{
			_flowchart.RestingStateChanged -= DoWhenRestingStateChanged;
			_objectivesManager.AfterObjectiveFinished -= DoWhenObjectiveFinished;
		}
	}
}
