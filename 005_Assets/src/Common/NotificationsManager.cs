/*
 * Raises GameEvent with the given value wrapped in args; with no subscribers, nothing happens.
 */
using System;

namespace Common
{
    public class NotificationsManager<T> : INotificationsManager<T> where T : struct
    {
        public event EventHandler<EventArgsGeneric<T>> GameEvent;

        public void RaiseEvent(T typeOfEvent)
        {
            GameEvent?.Invoke(this, new EventArgsGeneric<T>(typeOfEvent));
        }
    }
}
