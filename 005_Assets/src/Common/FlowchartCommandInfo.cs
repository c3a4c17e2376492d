/*
 * Describes one flowchart command as a type, a list of string parameters and an enabled flag. It
 * writes and reads these through a data repository under the short keys t, p and e, with the type
 * stored as an int.
 */
#pragma warning disable 0649
using System.Collections.Generic;
using Assets.scripts.Common;
using Match3Museum;
using UnityEngine;

namespace Common
{
    [System.Serializable]
    public class FlowchartCommandInfo : ISerializableToRepository
    {
        [SerializeField] protected FlowchartCommandInfoType _commandType;
        [SerializeField] private List<string> _parameters = new List<string>();
        [SerializeField] private bool _enabled = true;

        /// <summary>
        /// Keeps the field defaults: an empty parameter list and enabled.
        /// </summary>
        public FlowchartCommandInfo()
        {
        }

        /// <summary>
        /// Stores the given list itself rather than a copy, so later changes made by the caller
        /// show up here.
        /// </summary>
        public FlowchartCommandInfo(FlowchartCommandInfoType commandType, List<string> parameters, bool enabled)
        {
            _commandType = commandType;
            _parameters = parameters;
            _enabled = enabled;
        }

        public FlowchartCommandInfoType CommandType
        {
            get { return _commandType; }
        }

        public List<string> Parameters
        {
            get { return _parameters; }
        }

        public bool Enabled { get { return _enabled; } }

        public void Serialize(IDataRepository dic)
        {
            dic.Put("t", (int)_commandType);
            dic.Put("p", _parameters);
            dic.Put("e", _enabled);
        }

        /// <summary>
        /// Missing keys fall back to command type 0, an empty list and enabled; the method returns
        /// true in every case.
        /// </summary>
        public bool DeSerialize(IDataRepository dic)
        {
            _commandType = (FlowchartCommandInfoType)dic.Get("t", 0);
            _parameters = dic.Get("p", new List<string>());
            _enabled = dic.Get("e", true);

            return true;
        }
    }
}
