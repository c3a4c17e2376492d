/*
 * Holds the tablet window's current narrative state and raises StateChanged only when that state
 * really changes.
 */
namespace Assets.scripts.Common.Tablet
{
    using System;
    using Assets.scripts.Common.States.Narrative;
    using global::Common;

    public class TabletWindowModel : ITabletWindowModel
    {
        public TabletWindowModel()
        {
        }

        public event EventHandler<EventArgsGeneric<NarrativeStateTypes>> StateChanged;

        public NarrativeStateTypes CurrentState { get; private set; }

        public void SetState(NarrativeStateTypes narrativeState)
        {
            // CurrentState starts at the enum's default value, so setting that value first raises
            // no event.
            if (CurrentState != narrativeState)
            {
                CurrentState = narrativeState;
                OnStateChanged(new EventArgsGeneric<NarrativeStateTypes>(CurrentState));
            }
        }

        protected virtual void OnStateChanged(EventArgsGeneric<NarrativeStateTypes> e)
        {
            // Copying the delegate first means a subscriber leaving between the null check and the
            // call cannot cause a null invocation.
            EventHandler<EventArgsGeneric<NarrativeStateTypes>> handler = StateChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
