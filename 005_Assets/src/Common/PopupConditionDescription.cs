/*
 * Holds a serialized condition type and its string parameters, which are exposed read-only for
 * building conditions.
 */
using System;
using UnityEngine;

namespace Common {
    [Serializable]
    public class PopupConditionDescription {
        [SerializeField]
        private PopupConditionType _type;

        [SerializeField]
        private string[] _parameters;

        public PopupConditionDescription() {
        }

        public PopupConditionType Type {
            get { return _type; }
        }

        public string[] Parameters {
            get { return _parameters; }
        }
    }
}
