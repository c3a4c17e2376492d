/*
 * Opens nothing; it waits until the UI manager reports that a window of the given type has closed,
 * then finishes. Closings of other window types are ignored and keep the subscription alive.
 */
using Match3Museum;

namespace Assets.scripts.Common.Scenarios.Global.Commands
{
    public class WaitWindowIsClosedScenarioCommand : AbstractBaseScenarioCommand
    {
        private readonly IUIManager _uiManager;
        private readonly LogicAtomWindow _type;

        public WaitWindowIsClosedScenarioCommand(IUIManager uiManager, LogicAtomWindow type)
        {
            _uiManager = uiManager;
            _type = type;
        }

        public override void Execute()
        {
            _uiManager.CloseWindowEvent += UiManagerOnCloseWindowEvent;
        }

        private void UiManagerOnCloseWindowEvent(object sender, global::Common.EventArgsGeneric<IWindow, Match3Museum.Popup.LogicAtomWindowResult> e)
        {
            // A null window in the event is skipped. The handler is removed only on a match, so it
            // finishes exactly once.
            if (e.SomeFirstObject != null && e.SomeFirstObject.TypeWindow == _type)
            {
                _uiManager.CloseWindowEvent -= UiManagerOnCloseWindowEvent;
                Finish();
            }
        }
    }
}
