/*
 * Turns a condition type and its string parameters into a scenario condition taken from the pool
 * manager. Only the current-location type is handled, and any other type or a parse failure logs
 * an error and returns null.
 */
using Assets.scripts.Common.Scenarios.Global.Conditions;
using System;
using Match3Museum;
using UnityEngine;

namespace Common {
    public class PopupConditionsFactory : IPopupConditionsFactory {
        private readonly IPoolManager _poolManager;

        public PopupConditionsFactory(IPoolManager poolManager) {
            _poolManager = poolManager;
        }

        public IScenarioCondition Create(PopupConditionType type, string[] parameters) {
            switch (type) {
                case PopupConditionType.CurrentLocation:
                    // Throws, and is caught below, if parameters is empty or its first entry is
                    // not a MapNames member name.
                    try {
                        return _poolManager.Create<CurrentStoryLocationCondition>(
                            (MapNames) Enum.Parse(typeof(MapNames), parameters[0]));
                    }
                    catch (Exception e) {
                        Debug.LogError("Try to create condition with error parameters! " + e);
                    }

                    break;
            }

            Debug.LogError("Error during create condition! Error type: " + type);
            return null;
        }
    }
}
