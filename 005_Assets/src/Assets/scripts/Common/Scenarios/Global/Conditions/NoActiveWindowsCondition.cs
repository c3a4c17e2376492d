/*
 * Makes a scenario condition executable only while the UI manager returns no active window for the
 * given window atom. Between StartListen and StopListen, one handler is attached to both the
 * top-window-changed and before-close events, and each event re-evaluates CanExecute.
 */
namespace Assets.scripts.Common.Scenarios.Global.Conditions
{
    using Common;

    using Match3Museum;
    
    public class NoActiveWindowsCondition : ScenarioCondition
    {
        private readonly IUIManager _uiManager;
        private readonly LogicAtomWindow _window;

        public NoActiveWindowsCondition(IUIManager uiManager, LogicAtomWindow window)
        {
            _uiManager = uiManager;
            _window = window;
        }

        public override void StartListen()
        {
            _uiManager.TopWindowChanged += HandleWindowChanged;
            _uiManager.BeforeCloseWindow += HandleWindowChanged;
            base.StartListen();
        }

        public override void StopListen()
        {
            base.StopListen();
            _uiManager.TopWindowChanged -= HandleWindowChanged;
            _uiManager.BeforeCloseWindow -= HandleWindowChanged;
        }

        protected override void CheckExecuteStatus()
        {
            CanExecute = _uiManager.GetActiveWindow(_window) == null;
        }

        /// <summary>
        /// Event arguments are ignored, and the status is recomputed from the manager's current
        /// state on every event.
        /// </summary>
        private void HandleWindowChanged(object sender, global::Common.EventArgsGeneric<IWindow> e)
        {
            CheckExecuteStatus();
        }
    }
}
