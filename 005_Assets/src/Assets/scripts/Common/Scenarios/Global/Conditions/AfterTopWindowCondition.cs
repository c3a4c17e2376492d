/*
 * Scenario condition that holds while the UI manager's top window is of the given type. It
 * subscribes to top-window changes before calling the base StartListen and unsubscribes after the
 * base StopListen. Each change recomputes CanExecute.
 */
using Match3Museum;

namespace Assets.scripts.Common.Scenarios.Global.Conditions
{
    public class AfterTopWindowCondition : ScenarioCondition
    {
        private readonly IUIManager _uiManager;
        private readonly LogicAtomWindow _window;

        public AfterTopWindowCondition(IUIManager uiManager, LogicAtomWindow window)
        {
            _uiManager = uiManager;
            _window = window;
        }

        public override void StartListen()
        {
            _uiManager.AfterTopWindowChanged += HandleWindowChanged;
            base.StartListen();
        }

        public override void StopListen()
        {
            base.StopListen();
            _uiManager.AfterTopWindowChanged -= HandleWindowChanged;
        }

        protected override void CheckExecuteStatus()
        {
            // With no top window the result is false. GetTopWindow is called twice, once for the
            // null check and once for the type.
            CanExecute = _uiManager.GetTopWindow() != null && _uiManager.GetTopWindow().TypeWindow == _window;
        }

        private void HandleWindowChanged(object sender, global::Common.EventArgsGeneric<IWindow> e)
        {
            CheckExecuteStatus();
        }
    }
}
