using System;
using Common;
using UnityEngine;

namespace Assets.scripts.Common.EventResources
{
    /// <summary>
    /// Config entry naming the HUD currency panel of an event source and the currency it shows.
    /// </summary>
    [Serializable]
    public class ActiveEventsResourcesInfo
    {
        [SerializeField] private EventSources _sources;
        [SerializeField] private string _resourceName;
        [SerializeField] private CurrencyItemType _itemType;

        public EventSources Sources { get { return _sources; } }

        public string ResourceName { get { return _resourceName; } }

        public CurrencyItemType ItemType { get { return _itemType; } }
    }
}
