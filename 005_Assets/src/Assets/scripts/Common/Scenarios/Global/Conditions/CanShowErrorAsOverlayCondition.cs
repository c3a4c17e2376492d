/*
 * Scenario condition that allows an error to be shown as an overlay when no window is on top or
 * when the top window permits it. While listening, it rechecks on every top-window change.
 */
using Common;
using Match3Museum;

namespace Assets.scripts.Common.Scenarios.Global.Conditions
{
    public class CanShowErrorAsOverlayCondition: ScenarioCondition
    {
        private readonly Match3Museum.IUIManager _uiManager;

        public CanShowErrorAsOverlayCondition(IUIManager uiManager)
        {
            _uiManager = uiManager;
        }

        public override void StartListen()
        {
            _uiManager.TopWindowChanged += HandleTopWindowChanged;
            base.StartListen();
        }

        private void HandleTopWindowChanged(object sender, EventArgsGeneric<IWindow> e)
        {
            CheckExecuteStatus();
        }

        public override void StopListen()
        {
            base.StopListen();
            _uiManager.TopWindowChanged -= HandleTopWindowChanged;
        }

        protected override void CheckExecuteStatus()
        {
            var topWindow = _uiManager.GetTopWindow();
            // An empty window stack counts as allowed.
            CanExecute = topWindow==null || topWindow.IsPossibleToShowErrorAsOverlay;
                
        }
    }
}
