/*
 * Serializable config entry that pairs a scenario condition type with string parameters, both set
 * in the inspector and exposed read-only.
 */
using System;
using UnityEngine;

namespace Assets.scripts.Common.Scenarios.Global.Conditions.ConfigConditions
{
    [Serializable]
    public class ScenarioConditionDescription
    {
        [SerializeField]
        private ScenarioConditionType _type;

        [SerializeField]
        private string[] _parameters;

        public ScenarioConditionType Type => _type;

        public string[] Parameters => _parameters;
    }
}
