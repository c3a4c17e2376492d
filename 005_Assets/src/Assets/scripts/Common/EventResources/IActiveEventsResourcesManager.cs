/*
 * Tracks three kinds of per-EventSources info: celebration currency, event button and StartM3
 * button. Each kind has an Add and a Remove method, plus an Added and a Removed event whose
 * arguments carry an EventSources value.
 */
using System;
using Common;

namespace Assets.scripts.Common.EventResources
{
    public interface IActiveEventsResourcesManager
    {
        /// <summary>
        /// The event pairs mirror the Add and Remove methods below them, so a listener subscribes
        /// per kind and per direction.
        /// </summary>
        event EventHandler<EventArgsGeneric<EventSources>> CelebrationCurrencyInfoAdded;
        event EventHandler<EventArgsGeneric<EventSources>> CelebrationCurrencyInfoRemoved;

        event EventHandler<EventArgsGeneric<EventSources>> EventButtonInfoAdded;
        event EventHandler<EventArgsGeneric<EventSources>> EventButtonInfoRemoved;

        event EventHandler<EventArgsGeneric<EventSources>> StartM3ButtonInfoAdded;
        event EventHandler<EventArgsGeneric<EventSources>> StartM3ButtonInfoRemoved;

        void AddCelebrationCurrencyInfo(EventSources eventSources);
        void RemoveCelebrationCurrencyInfo(EventSources eventSources);

        void AddEventButtonInfo(EventSources eventSources);

        void RemoveEventButtonInfo(EventSources eventSources);

        void AddStartM3ButtonInfo(EventSources eventSources);

        void RemoveStartM3ButtonInfo(EventSources eventSources);
    }
}
