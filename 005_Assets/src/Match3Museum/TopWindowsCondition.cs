/*
 * Marks the condition executable while the current top window's type is one of a given list. It
 * listens to TopWindowChanged, not the after-change event, between StartListen and StopListen.
 */
using Assets.scripts.Common.Scenarios.Global.Conditions;
using System.Collections.Generic;
using Common;

namespace Match3Museum {
    public class TopWindowsCondition : ScenarioCondition {
        private readonly IUIManager _uiManager;
        private readonly List<LogicAtomWindow> _windows;

        public TopWindowsCondition(IUIManager uiManager, List<LogicAtomWindow> windows) {
            _uiManager = uiManager;
            _windows = windows;
        }

        public override void StartListen() {
            base.StartListen();
            _uiManager.TopWindowChanged += HandleWindowChanged;
            CheckExecuteStatus();
        }

        public override void StopListen() {
            base.StopListen();
            _uiManager.TopWindowChanged -= HandleWindowChanged;
        }

        private void HandleWindowChanged(object sender, EventArgsGeneric<IWindow> e) {
            CheckExecuteStatus();
        }

        protected override void CheckExecuteStatus() {
            // A null top window gives false. An empty list also gives false, since Contains finds
            // nothing.
            CanExecute = _uiManager.GetTopWindow() != null && _windows.Contains(_uiManager.GetTopWindow().TypeWindow);
        }
    }
}
