/*
 * Holds three designer-edited lists of resource descriptions, each keyed by an EventSources value,
 * and answers lookups against them. Each list has a Has method that tests for a matching entry and
 * a Get method that returns the first match. When nothing matches, the Get method returns a newly
 * constructed description, so the getters never return null.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.scripts.Common.EventResources
{
	[CreateAssetMenu(menuName = "Configs/ResourcesConfig/Event/ActiveEventsResourcesConfig")]
	public class ActiveEventsResourcesConfig: ScriptableObject, IActiveEventsResourcesConfig
	{
		[SerializeField]
		private List<ActiveEventsResourcesInfo> _activeEventsResourcesInfoList = new List<ActiveEventsResourcesInfo>();

		[SerializeField]
		private List<ActiveEventsStartM3ResourcesInfo> _activeEventsStartM3ResourcesInfoList = new List<ActiveEventsStartM3ResourcesInfo>();

		[SerializeField]
		private List<ActiveEventsEventResourcesInfo> _activeEventsEventResourcesInfoList = new List<ActiveEventsEventResourcesInfo>();

		public bool HasResourceNameForEventSources(EventSources eventSources)
		{
			return _activeEventsResourcesInfoList.Any(t => t.Sources == eventSources);
		}

		/// <summary>
		/// Calls the Has check and then Find, so the list is walked twice; if two entries share a
		/// source, only the first in list order is returned.
		/// </summary>
		public ActiveEventsResourcesInfo GetResourceDescriptionForEventSources(EventSources eventSources)
		{
			if (HasResourceNameForEventSources(eventSources))
			{
				return _activeEventsResourcesInfoList.Find(t => t.Sources == eventSources);
			}
			// Reached when no entry matches; the caller gets a fresh instance instead of null, the
			// same fallback the other two getters use.
			return new ActiveEventsResourcesInfo();
		}

		public bool HasStartM3ResourceNameForEventSources(EventSources eventSources)
		{
			return _activeEventsStartM3ResourcesInfoList.Any(t => t.Sources == eventSources);
		}

		public ActiveEventsStartM3ResourcesInfo GetStartM3ResourceDescriptionForEventSources(EventSources eventSources)
		{
			if (HasStartM3ResourceNameForEventSources(eventSources))
			{
				return _activeEventsStartM3ResourcesInfoList.Find(t => t.Sources == eventSources);
			}
			return new ActiveEventsStartM3ResourcesInfo();
		}

		public bool HasEventResourceNameForEventSources(EventSources eventSources)
		{
			return _activeEventsEventResourcesInfoList.Any(t => t.Sources == eventSources);
		}

		public ActiveEventsEventResourcesInfo GetEventResourceDescriptionForEventSources(EventSources eventSources)
		{
			if (HasEventResourceNameForEventSources(eventSources))
			{
				return _activeEventsEventResourcesInfoList.Find(t => t.Sources == eventSources);
			}
			return new ActiveEventsEventResourcesInfo();
		}
	}
}
