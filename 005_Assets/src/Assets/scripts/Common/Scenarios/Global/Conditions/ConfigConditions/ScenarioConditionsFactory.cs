/*
 * Builds scenario conditions from a condition type and string parameters, drawing instances from
 * the pool manager. Only CurrentLocation is handled, reading its first parameter as a MapNames
 * name. Every failure is logged and yields null.
 */
namespace Assets.scripts.Common.Scenarios.Global.Conditions.ConfigConditions
{
    using System;
    using global::Common;
    using UnityEngine;

    public class ScenarioConditionsFactory : IScenarioConditionsFactory
    {
        private readonly IPoolManager _poolManager;

        public ScenarioConditionsFactory(IPoolManager poolManager)
        {
            _poolManager = poolManager;
        }

        public IScenarioCondition Create(ScenarioConditionType type, string[] parameters)
        {
            switch (type)
            {
                case ScenarioConditionType.CurrentLocation:
                    try
                    {
                        // Enum.Parse throws on a name that is not a MapNames member, and an empty
                        // array throws on index 0; both are caught, and execution falls through to
                        // the second log and null.
                        return _poolManager.Create<CurrentStoryLocationCondition>((MapNames) Enum.Parse(typeof (MapNames), parameters[0]));
                    }
                    catch (Exception e)
                    {
                        Debug.LogError("Try to create condition with error parameters! " + e);
                    }
                    break;
            }

            Debug.LogError("Error during create condition! Error type: " + type);
            return null;
        }
    }
}
