/*
 * Holds an Inspector-edited effect name and list of item types. After Unity deserializes it, it
 * turns those item types into their enum names so callers read requirements as strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Common
{
    [Serializable]
    public class CachedEffect : ISerializationCallbackReceiver
    {
        [SerializeField] private string _effectName;

        [SerializeField] private List<Match3.ItemType> _requirements;

        /// <summary>
        /// Not serialized, so it stays null until OnAfterDeserialize runs. It then holds one string
        /// per entry of _requirements, in the same order.
        /// </summary>
        private List<string> _requirementsString;

        public string EffectName
        {
            get { return _effectName; }
        }

        public List<string> Requirements
        {
            get { return _requirementsString; }
        }

        public void OnAfterDeserialize()
        {
            _requirementsString = _requirements.Select(s => s.ToString()).ToList();
        }

        public void OnBeforeSerialize()
        {
        }
    }
}
