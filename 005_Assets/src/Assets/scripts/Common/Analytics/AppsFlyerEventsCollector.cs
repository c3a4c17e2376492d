using System.Collections.Generic;

namespace Assets.scripts.Common.Analytics
{
    public interface IAppsFlyerEventsCollector
    {
        /// <summary>
        /// Id this collector reports under.
        /// </summary>
        string AppsFlyerId { get; }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sendOnce">In case previously the same event was sent, then mark this event to not trigger further</param>
        void Collect(string eventName, Dictionary<string, string> param, bool sendOnce = false);
    }

    /// <summary>
    /// Gets the collected event list and can change it in place before it is tracked.
    /// </summary>
    public interface IAppsFlyerEventsModifier
    {
        void Modify(List<EventToTrack> events);
    }

    public interface IUserGroup
    {
        /// <summary>
        /// Marks whether the user belongs to the test group.
        /// </summary>
        bool IsTestGroup { get; }
    }
}
