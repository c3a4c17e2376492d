/*
 * Answers, for an EventSources value, whether resource descriptions exist and returns them, in
 * three parallel kinds: general, StartM3 and event resources. Each Get method has a matching Has
 * query that takes the same key.
 */
using Common;

namespace Assets.scripts.Common.EventResources
{
    public interface IActiveEventsResourcesConfig
    {
        bool HasResourceNameForEventSources(EventSources eventSources);
        ActiveEventsResourcesInfo GetResourceDescriptionForEventSources(EventSources eventSources);
        bool HasStartM3ResourceNameForEventSources(EventSources eventSources);
        ActiveEventsStartM3ResourcesInfo GetStartM3ResourceDescriptionForEventSources(EventSources eventSources);
        bool HasEventResourceNameForEventSources(EventSources eventSources);
        ActiveEventsEventResourcesInfo GetEventResourceDescriptionForEventSources(EventSources eventSources);
    }
}
