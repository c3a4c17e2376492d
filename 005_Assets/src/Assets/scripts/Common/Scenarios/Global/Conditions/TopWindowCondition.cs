/*
 * Allows execution only while the UI manager's topmost window has the window type given at
 * construction, checking again each time the top window changes.
 */
using Common;
using Match3Museum;

namespace Assets.scripts.Common.Scenarios.Global.Conditions
{
    public class TopWindowCondition : ScenarioCondition
    {
        private readonly IUIManager _uiManager;
        private readonly LogicAtomWindow _window;

        public TopWindowCondition(IUIManager uiManager, LogicAtomWindow window)
        {
            _uiManager = uiManager;
            _window = window;
        }

        public override void StartListen()
        {
            _uiManager.TopWindowChanged += HandleWindowChanged;
            base.StartListen();
        }

        public override void StopListen()
        {
            base.StopListen();
            _uiManager.TopWindowChanged -= HandleWindowChanged;
        }

        protected override void CheckExecuteStatus()
        {
            // Having no top window counts as a mismatch, so CanExecute becomes false instead of
            // dereferencing null.
            CanExecute = _uiManager.GetTopWindow() != null && _uiManager.GetTopWindow().TypeWindow == _window;
        }

        /// <summary>
        /// The window carried in the event arguments is ignored; the check queries the UI manager
        /// again.
        /// </summary>
        private void HandleWindowChanged(object sender, EventArgsGeneric<IWindow> e)
        {
            CheckExecuteStatus();
        }
    }
}
