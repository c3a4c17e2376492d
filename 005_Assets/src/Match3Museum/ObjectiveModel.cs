/*
 * Holds an objective's type, status and stage index. Serialize writes only these three values, so
 * Stages is not saved, and a model that is read back keeps an empty list.
 */
using System.Collections.Generic;
using Assets.scripts.Common;

namespace Match3Museum
{
    /// <summary>
    /// The saved state of an objective: its type, status and the stage it is at.
    /// </summary>
    public class ObjectiveModel : ISerializableToRepository
    {
        /// <summary>
        /// Lets a model be created empty and filled afterwards by DeSerialize.
        /// </summary>
        public ObjectiveModel()
        {
        }

        public ObjectiveModel(string objectiveType, List<ObjectiveStageData> stages)
        {
            ObjectiveType = objectiveType;
            Stages = stages;
        }

        public string ObjectiveType { get; private set; }

        public ObjectiveStatus ObjectiveStatus { get; set; }

        public int CurrentStageIndex { get; set; }

        public List<ObjectiveStageData> Stages { get; private set; } = new List<ObjectiveStageData>();

        public void Serialize(IDataRepository dic)
        {
            dic.Put("type", ObjectiveType);
            // Status is stored as its integer value and read back by the cast in DeSerialize.
            dic.PutEnumAsInt("status", ObjectiveStatus);
            dic.Put("stage", CurrentStageIndex);
        }

        public bool DeSerialize(IDataRepository dic)
        {
            // Missing keys fall back to an empty type, status 0 (not done) and stage 0.
            ObjectiveType = dic.Get("type", string.Empty);
            ObjectiveStatus = (ObjectiveStatus)dic.Get("status", 0);
            CurrentStageIndex = dic.Get("stage", 0);
            return true;
        }
    }
}
