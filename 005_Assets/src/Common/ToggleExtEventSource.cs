/*
 * Toggle event source that, besides the base raycast-target handling, sets the wrapped ToggleExt's
 * interactable flag to the same state.
 */
using UnityEngine.UI;

namespace Common
{
    public class ToggleExtEventSource : ToggleEventSource
    {
        private readonly ToggleExt _toggleExt;

        public ToggleExtEventSource(ToggleExt toggleExt) : base(toggleExt)
        {
            _toggleExt = toggleExt;
        }

        public override void SetRaycastTargetState(bool state)
        {
            base.SetRaycastTargetState(state);
            _toggleExt.interactable = state;
        }
    }
}
