/*
 * Keeps named condition checks built from CheckData by an injected factory, and writes a check's
 * Passed result to the Unity error log when it raises Changed or when it is asked for by id.
 */
using System;
using System.Collections.Generic;
using Assets.External.Match3.scripts._api.Celebrations;
using UnityEngine;

namespace Match3Museum {
    public class ConditionsTester : IConditionsTester
    {
        /// <summary>
        /// Keyed by the caller's id, so adding an existing id replaces the stored check.
        /// </summary>
        private Dictionary<string, CheckBase> _checks = new Dictionary<string, CheckBase>();
        
        private readonly ICheckDataFactory _checkDataFactory;
        
        public ConditionsTester
        (
            ICheckDataFactory checkDataFactory
        )
        {
            _checkDataFactory = checkDataFactory;
        }

        public void AddCondition(string id, CheckData checkData)
        {
            var newConditionCheck = _checkDataFactory.CreateCheck(checkData);
            // When the factory returns null, nothing is stored and the id stays unknown.
            if (newConditionCheck != null)
            {
                _checks[id] = newConditionCheck;
                newConditionCheck.Changed += delegate(object c, EventArgs o)
                {
                    Debug.LogError($"Condition {id} {_checks[id].Passed()}");
                };
            }
        }

        public void CheckCondition(string id)
        {
            // Unknown ids are ignored without any log.
            if (_checks.ContainsKey(id))
            {
                Debug.LogError($"Condition {id} {_checks[id].Passed()}");
            }
        }
    }
}
