/*
 * Celebration state with no behaviour of its own: Enter and Exit only write a Unity log line
 * naming the state's Type.
 */
using Common;
using UnityEngine;

namespace Assets.scripts.Common.States
{
    public class EmptyCelebrationState : BaseCelebrationState
    {
        public EmptyCelebrationState(CelebrationStates type, IContext context) : base(type, context)
        {
        }

        public override void Enter()
        {
            Debug.Log("celebration state on enter: " + Type);
        }

        public override void Exit()
        {
            Debug.Log("celebration state on exit: " + Type);
        }
    }
}
