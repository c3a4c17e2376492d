/*
 * Keeps tutorial step data as a serialized list and looks steps up through a dictionary built from
 * it. Initialize must run after the list is loaded or deserialized, or lookups see stale or
 * missing entries.
 */
using System.Collections.Generic;
using Assets.scripts.Common;
using Common;
using UnityEngine;

namespace Match3Museum {
    public class TutorialConfig : ScriptableObject, ITutorialConfig, Assets.scripts.Common.IDataSerializable {
        [SerializeField]
        private List<TutorialStepData> _data = new List<TutorialStepData>();

        private Dictionary<TutorialSteps, TutorialStepData> _dic = new Dictionary<TutorialSteps, TutorialStepData>();

        public TutorialConfig() {
        }

        public void Initialize() {
            _dic.Clear();
            for (int i = 0; i < _data.Count; i++) {
                TutorialStepData stepData = _data[i];
                // A later entry with the same step overwrites an earlier one.
                _dic[stepData.step] = stepData;
            }
        }

        public TutorialStepData GetStepData(TutorialSteps stepID) {
            // Throws KeyNotFoundException for a step absent from the list or before Initialize.
            return _dic[stepID];
        }

        #region IDataSerializable

        public Dictionary<string, object> Serialize() {
            Dictionary<string, object> data = new Dictionary<string, object>();
            ParseUtils.SerializeArray<TutorialStepData>("tutorialStepData", data, _data);
            return data;
        }

        public void DeSerialize(Dictionary<string, object> dic) {
            // This replaces only the list, so Initialize must run again to rebuild the lookup.
            _data = ParseUtils.ParseSerializeArray<TutorialStepData>("tutorialStepData", dic);
        }

        #endregion
    }
}
