/*
 * A Unity ScriptableObject asset that holds a serialized list of empty flow command entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Common
{
    [Serializable]
    public class FlowCommand
    {
    }

    public class FlowChartConfig : ScriptableObject
    {
        [SerializeField]
        public List<FlowCommand> resources = new List<FlowCommand>();
    }
}
