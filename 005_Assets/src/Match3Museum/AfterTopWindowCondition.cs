/*
 * Marks the condition executable while a given window type is on top of the UI. StartListen
 * subscribes to the manager's after-top-window event and checks again on each change, and
 * StopListen unsubscribes.
 */
using Assets.scripts.Common.Scenarios.Global.Conditions;

namespace Match3Museum {
    public class AfterTopWindowCondition : ScenarioCondition {
        private readonly IUIManager _uiManager;
        private readonly LogicAtomWindow _window;

        public AfterTopWindowCondition(IUIManager uiManager, LogicAtomWindow window) {
            _uiManager = uiManager;
            _window = window;
        }

        public override void StartListen() {
            base.StartListen();
            _uiManager.AfterTopWindowChanged += HandleWindowChanged;
            // Evaluates at once so the state is right even if no change event follows.
            CheckExecuteStatus();
        }

        public override void StopListen() {
            base.StopListen();
            _uiManager.AfterTopWindowChanged -= HandleWindowChanged;
        }

        private void HandleWindowChanged(object sender, Common.EventArgsGeneric<IWindow> e) {
            CheckExecuteStatus();
        }

        protected override void CheckExecuteStatus() {
            CanExecute = _uiManager.GetTopWindow() != null && _uiManager.GetTopWindow().TypeWindow == _window;
        }
    }
}
