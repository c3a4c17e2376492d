/*
 * Acts as an objective that does nothing. Every action method is empty, and IsDone always returns
 * false. Deserialization reads nothing yet always reports success. The getters return fixed empty
 * values, and the events are declared but never raised here.
 */
using System;
using System.Collections.Generic;
using Common;
using Match3Museum;

namespace Assets.scripts._api.Objective
{
    public class NullObjective : IObjective, Assets.scripts.Common.ISerializableToRepository
    {
        public event EventHandler ObjectiveFinished;
        public event EventHandler BeforeStageFinished;
        public event EventHandler AfterStageFinished;
        public event EventHandler<EventArgsGeneric<int, int>> ObjectiveProgress;
        public int CurrentStageIndex { get; set; }
        public string Name { get { return string.Empty; } }
        public string ObjectiveType { get; set; }
        public ObjectiveStatus ObjectiveStatus { get; set; }
        /// <summary>
        /// Unlike the other getters this one yields null, so code that reads stage info still has
        /// to check for it.
        /// </summary>
        public Fungus.ObjectiveStage CurrentStageInfo { get { return null; } }
        /// <summary>
        /// Builds a fresh empty list on every read, so anything a caller adds is gone on the next
        /// access.
        /// </summary>
        public List<ObjectiveStageData> Stages { get { return new List<ObjectiveStageData>(); } }
        public int Duration { get { return 0; } }
        public InteractiveObjectsNames InteractiveObjectsNames { get { return InteractiveObjectsNames.Undefined; } }

        public void UpdateProgress(int timeInSeconds)
        {
        }

        public void Skip()
        {
        }

        public void FinishCurrentStage()
        {
        }

        public void Start()
        {
        }

        public bool IsDone()
        {
            return false;
        }

        public void AssignTimer(Timer timer)
        {
        }

        public void Serialize(IDataRepository dic)
        {
        }

        /// <summary>
        /// Reports success without reading the repository, so loading this objective never fails.
        /// </summary>
        public bool DeSerialize(IDataRepository dic)
        {
            return true;
        }
    }
}
