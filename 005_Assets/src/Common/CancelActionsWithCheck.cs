/*
 * Asks the actions manager to cancel actions matching the stored check type, passing the fixed
 * string "event_finished" along with it, and then calls OnDone in the same call.
 */
using Match3Museum;

namespace Common
{
    public class CancelActionsWithCheck : Command
    {
        private readonly IActionsManager _actionsManager;
        private readonly string _checkType;

        public CancelActionsWithCheck(IActionsManager actionsManager, string checkType)
        {
            _actionsManager = actionsManager;
            _checkType = checkType;
        }

        public override void Do()
        {
            _actionsManager.CancelAllActionsWithCheck(_checkType, "event_finished");
            OnDone();
        }
    }
}
