namespace Assets.scripts.Common.HUD
{
    using System;
    using System.Collections.Generic;
    using Assets.scripts.Common.HUD.HudTransactions;
    using global::Common;

    /// <summary>
    ///   Model data of HUD menu.
    /// </summary>
    public class HudModel : IHudModel
    {
        /// <summary>
        ///   Dictionary contains the state of HUD groups with their show properties.
        /// </summary>
        private readonly Dictionary<HudGroupTypes, bool> _hudGroupsStates = new Dictionary<HudGroupTypes, bool>();
        
        /// <summary>
        /// Open transactions that keep the interface busy. Adding the same transaction twice stores
        /// it twice, so it must be removed twice before busy clears.
        /// </summary>
        private readonly List<IHudTransaction> _transactions = new List<IHudTransaction>();

        private bool _busyState;

        /// <summary>
        ///   Constructor. Fill the dictionary with hud group types and default states.
        /// </summary>
        public HudModel()
        {
            // Every enum value gets an entry up front, so the dictionary indexers in SetVisible
            // and IsVisible never throw for a defined group type. All groups start hidden.
            foreach (HudGroupTypes state in Enum.GetValues(typeof (HudGroupTypes)))
            {
                _hudGroupsStates.Add(state, false);
            }
        }

        /// <summary>
        ///   Fire when HUD become visible or invisible.
        /// </summary>
        public event EventHandler<EventArgsGeneric<HudGroupTypes, bool>> VisibleChanged;

        /// <summary>
        ///   Fire when busy state is changed.
        /// </summary>
        public event EventHandler<EventArgsGeneric<bool>> BusyStateChanged;

        public bool BusyState
        {
            get
            {
                return _busyState;
            }
            private set
            {
                // The event fires only on a real change, so repeated AddTransaction calls raise it
                // once.
                if (_busyState != value)
                {
                    _busyState = value;
                    OnBusyStateChanged(new EventArgsGeneric<bool>(_busyState));
                }
            }
        }

        /// <summary>
        ///   Changes the visible state of a hud group.
        /// </summary>
        /// <param name="type">HUD type that we want to update</param>
        /// <param name="visible">The state of the hud</param>
        public void SetVisible(HudGroupTypes type, bool visible)
        {
            // No event is raised when the state already matches, which keeps listeners from
            // reacting to redundant calls.
            if (_hudGroupsStates[type] != visible)
            {
                _hudGroupsStates[type] = visible;
                OnVisibleChanged(new EventArgsGeneric<HudGroupTypes, bool>(type, visible));
            }           
        }

        /// <summary>
        ///   Check HUD visibility for some group
        /// </summary>
        public bool IsVisible(HudGroupTypes type)
        {
            return _hudGroupsStates[type];
        }

        public void AddTransaction(IHudTransaction transaction)
        {
            _transactions.Add(transaction);
            BusyState = true;
        }

        public void RemoveTransaction(IHudTransaction transaction)
        {
            _transactions.Remove(transaction);
            // Busy clears only when the list is empty. Removing a transaction that was never added
            // is ignored by List.Remove but still clears busy if nothing else is pending.
            if (_transactions.Count == 0)
            {
                BusyState = false;
            }
        }

        /// <summary>
        ///   Raise the VisibleChanged event.
        /// </summary>
        /// <param name="e">Event args contain group type and visible state</param>
        protected virtual void OnVisibleChanged(EventArgsGeneric<HudGroupTypes, bool> e)
        {
            // Copying the delegate first avoids a null call if a handler unsubscribes between the
            // check and the invoke.
            EventHandler<EventArgsGeneric<HudGroupTypes, bool>> handler = VisibleChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        ///   Raise the BusyStateChanged event.
        /// </summary>
        /// <param name="e">Event args contain the busy state</param>
        protected virtual void OnBusyStateChanged(EventArgsGeneric<bool> e)
        {
            var handler = BusyStateChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
