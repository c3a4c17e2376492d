/*
 * Startup step that opens the HUD window through the UI manager and reports completion
 * immediately.
 */
using Common;
using Zenject;

namespace Match3Museum
{
    public class InitHudCommand: Command
    {
        private readonly IUIManager _uiManager;

        [Inject]
        public InitHudCommand(IUIManager uiManager)
        {
            _uiManager = uiManager;
        }

        public override void Do()
        {
            _uiManager.ShowWindow(LogicAtomWindow.HUD, 0);
            OnDone();
        }
    }
}
