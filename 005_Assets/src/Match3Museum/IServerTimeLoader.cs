using System;
using Common;

namespace Match3Museum
{
    /// <summary>
    /// The game's clock: the server's time (UTC), running on from the last answer. Until the first
    /// answer IsInitialized is false.
    /// </summary>
    public interface IServerTimeLoader
    {
        event EventHandler<EventArgsGeneric<DateTime>> ServerTimeUpdated;
        event EventHandler DayOfWeekChanged;

        bool IsInitialized { get; }
        DateTime CurrentTime { get; }
        DayOfWeek DayOfWeek { get; }

        /// <summary>
        /// Asks the server for its time; ServerTimeUpdated and then the callback, which may be
        /// null, follow its answer.
        /// </summary>
        void GetServerTime(Action<DateTime> callback);
    }
}
