/*
 * Tracks which event sources currently request each of three kinds of info: celebration currency,
 * event button and StartM3 button. Each kind has its own list used as a set, so a source is held
 * at most once per kind and the kinds do not affect each other. Add and remove calls change a list
 * only when membership actually changes, and only then raise the matching Added or Removed event
 * carrying the source.
 */
using System;
using System.Collections.Generic;
using Common;
using Match3Museum;

namespace Assets.scripts.Common.EventResources
{
  public class ActiveEventsResourcesManager : IActiveEventsResourcesManager
  {
    #region Variables

    public event EventHandler<EventArgsGeneric<EventSources>> CelebrationCurrencyInfoAdded;

    public event EventHandler<EventArgsGeneric<EventSources>> CelebrationCurrencyInfoRemoved;

    public event EventHandler<EventArgsGeneric<EventSources>> EventButtonInfoAdded;

    public event EventHandler<EventArgsGeneric<EventSources>> EventButtonInfoRemoved;

    public event EventHandler<EventArgsGeneric<EventSources>> StartM3ButtonInfoAdded;

    public event EventHandler<EventArgsGeneric<EventSources>> StartM3ButtonInfoRemoved;

    /// <summary>
    /// The lists are only checked for membership, so their order does not matter.
    /// </summary>
    private readonly List<EventSources> _celebrationCurrencyInfoEventSourcesList = new List<EventSources>();
    private readonly List<EventSources> _eventButtonInfoEventSourcesList = new List<EventSources>();
    private readonly List<EventSources> _startM3ButtonInfoEventSourcesList = new List<EventSources>();

    #endregion

    public void AddCelebrationCurrencyInfo(EventSources eventSources)
    {
      // Adding a source that is already listed does nothing and raises no event, so repeated calls
      // from the same source fire the Added event once.
      if (!_celebrationCurrencyInfoEventSourcesList.Contains(eventSources))
      {
        _celebrationCurrencyInfoEventSourcesList.Add(eventSources);
        OnCelebrationCurrencyInfoAdded(eventSources);
      }
    }
    public void RemoveCelebrationCurrencyInfo(EventSources eventSources)
    {
      // Removing a source that is not listed is ignored; one remove clears it fully, since the add
      // path never stores duplicates.
      if (_celebrationCurrencyInfoEventSourcesList.Contains(eventSources))
      {
        _celebrationCurrencyInfoEventSourcesList.Remove(eventSources);
        OnCelebrationCurrencyInfoRemoved(eventSources);
      }
    }

    public void AddEventButtonInfo(EventSources eventSources)
    {
      if (!_eventButtonInfoEventSourcesList.Contains(eventSources))
      {
        _eventButtonInfoEventSourcesList.Add(eventSources);
        OnEventButtonInfoAdded(eventSources);
      }
    }

    public void RemoveEventButtonInfo(EventSources eventSources)
    {
      if (_eventButtonInfoEventSourcesList.Contains(eventSources))
      {
        _eventButtonInfoEventSourcesList.Remove(eventSources);
        OnEventButtonInfoRemoved(eventSources);
      }
    }

    /// <summary>
    /// Same add-once rule as the other two kinds, on its own list.
    /// </summary>
    public void AddStartM3ButtonInfo( EventSources eventSources )
    {
      if (!_startM3ButtonInfoEventSourcesList.Contains(eventSources))
      {
        _startM3ButtonInfoEventSourcesList.Add(eventSources);
        OnStartM3ButtonInfoAdded(eventSources);
      }
    }

    /// <summary>
    /// A source added as both celebration and button info must be removed from each list
    /// separately.
    /// </summary>
    public void RemoveStartM3ButtonInfo( EventSources eventSources )
    {
      if (_startM3ButtonInfoEventSourcesList.Contains(eventSources))
      {
        _startM3ButtonInfoEventSourcesList.Remove(eventSources);
        OnStartM3ButtonInfoRemoved(eventSources);
      }
    }

    private void OnCelebrationCurrencyInfoAdded(EventSources eventSources)
    {
      // Copying the delegate to a local first means a handler unsubscribing between the null check
      // and the call cannot cause a null invocation.
      var temp = CelebrationCurrencyInfoAdded;
      if (temp != null) temp(this, new EventArgsGeneric<EventSources>(eventSources));
    }

    private void OnCelebrationCurrencyInfoRemoved(EventSources eventSources)
    {
      var temp = CelebrationCurrencyInfoRemoved;
      if (temp != null) temp(this, new EventArgsGeneric<EventSources>(eventSources));
    }

    private void OnEventButtonInfoAdded(EventSources eventSources)
    {
      var temp = EventButtonInfoAdded;
      if (temp != null) temp(this, new EventArgsGeneric<EventSources>(eventSources));
    }

    private void OnEventButtonInfoRemoved(EventSources eventSources)
    {
      var temp = EventButtonInfoRemoved;
      if (temp != null) temp(this, new EventArgsGeneric<EventSources>(eventSources));
    }

    private void OnStartM3ButtonInfoAdded( EventSources eventSources )
    {
      var temp = StartM3ButtonInfoAdded;
      if (temp != null) temp(this, new EventArgsGeneric<EventSources>(eventSources));
    }

    private void OnStartM3ButtonInfoRemoved( EventSources eventSources )
    {
      var temp = StartM3ButtonInfoRemoved;
      if (temp != null) temp(this, new EventArgsGeneric<EventSources>(eventSources));
    }
  }
}
