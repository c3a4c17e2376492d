/*
 * Raises a struct-typed event value to GameEvent subscribers.
 */
using System;

namespace Common
{
    public interface INotificationsManager<T> where T : struct
    {
        event EventHandler<EventArgsGeneric<T>> GameEvent;
        void RaiseEvent(T typeOfEvent);
    }
}
