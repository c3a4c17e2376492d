/*
 * Declares a source that raises an event when its objective condition of type T changes.
 */
using Common;
using System;

namespace Match3
{
    public interface IM3ObjectiveConditionHolder<T>
    {
        event EventHandler<EventArgsGeneric<T>> ObjectiveConditionChanged;
    }
}
