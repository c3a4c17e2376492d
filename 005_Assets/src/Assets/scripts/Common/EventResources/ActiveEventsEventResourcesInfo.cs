using System;
using UnityEngine;

namespace Assets.scripts.Common.EventResources
{
    /// <summary>
    /// Config entry naming the HUD event button of an event source.
    /// </summary>
    [Serializable]
    public class ActiveEventsEventResourcesInfo
    {
        [SerializeField] private EventSources _sources;
        [SerializeField] private string _resourceName;

        public EventSources Sources { get { return _sources; } }

        public string ResourceName { get { return _resourceName; } }
    }
}
