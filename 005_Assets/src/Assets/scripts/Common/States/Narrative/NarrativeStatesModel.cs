/*
 * Holds the current narrative state type and raises Changed with the new type whenever SetType
 * receives a different value.
 */
using System;
using Common;

namespace Assets.scripts.Common.States.Narrative
{
    public class NarrativeStatesModel : INarrativeStatesModel
    {
        #region Implementation of INarrativeStatesModel

        public event EventHandler<EventArgsGeneric<NarrativeStateTypes>> Changed;

        public NarrativeStateTypes CurrentType { get; private set; }

        public void SetType(NarrativeStateTypes type)
        {
            // Setting the type already held raises no event, and before the first SetType call the
            // type is the enum's default value.
            if (CurrentType != type)
            {
                CurrentType = type;
                OnChanged(new EventArgsGeneric<NarrativeStateTypes>(CurrentType));
            }
        }

        #endregion

        protected virtual void OnChanged(EventArgsGeneric<NarrativeStateTypes> e)
        {
            EventHandler<EventArgsGeneric<NarrativeStateTypes>> handler = Changed;
            if (handler != null) handler(this, e);
        }
    }
}
