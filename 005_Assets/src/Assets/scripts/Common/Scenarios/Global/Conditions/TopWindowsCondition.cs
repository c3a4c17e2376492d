/*
 * Scenario condition that becomes executable only while the UI's top window is one of a given list
 * of window types. It subscribes to top-window changes on StartListen, removes that subscription
 * on StopListen, and recomputes CanExecute on every change.
 */
using System.Collections.Generic;
using Assets.scripts.Common.Scenarios.Global.Conditions;
using Common;
using Match3Museum;

namespace Assets.scripts.Common.Scenarios.Global.Conditions
{
    public class TopWindowsCondition : ScenarioCondition
    {
        private readonly IUIManager _uiManager;
        private readonly List<LogicAtomWindow> _windows;

        public TopWindowsCondition(IUIManager uiManager, List<LogicAtomWindow> windows)
        {
            this._uiManager = uiManager;
            this._windows = windows;
        }

        public override void StartListen()
        {
            this._uiManager.TopWindowChanged += HandleWindowChanged;

            base.StartListen();
        }

        public override void StopListen()
        {
            base.StopListen();
            this._uiManager.TopWindowChanged -= HandleWindowChanged;
        }

        protected override void CheckExecuteStatus()
        {
            // False when no window is open; otherwise true only if the top window's TypeWindow is
            // in the list.
            CanExecute = this._uiManager.GetTopWindow() != null && this._windows.Contains(this._uiManager.GetTopWindow().TypeWindow);
        }

        private void HandleWindowChanged(object sender, global::Common.EventArgsGeneric<IWindow> e)
        {
            CheckExecuteStatus();
        }
    }
}
