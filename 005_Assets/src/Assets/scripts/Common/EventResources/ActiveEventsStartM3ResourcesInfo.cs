using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.scripts.Common.EventResources
{
    /// <summary>
    /// Config entry naming the start-level panel of an event source and the further sources it
    /// registers.
    /// </summary>
    [Serializable]
    public class ActiveEventsStartM3ResourcesInfo
    {
        [SerializeField] private EventSources _sources;
        [SerializeField] private string _resourceName;
        [SerializeField] private List<EventSources> _additionalRegistrableEventSources = new List<EventSources>();

        public EventSources Sources { get { return _sources; } }

        public string ResourceName { get { return _resourceName; } }

        public List<EventSources> AdditionalRegistrableEventSources { get { return _additionalRegistrableEventSources; } }
    }
}
