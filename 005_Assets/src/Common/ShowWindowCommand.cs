/*
 * Command that asks the UI manager to show the given window, then reports completion immediately
 * after that call returns.
 */
using Match3Museum;

namespace Common
{
    public class ShowWindowCommand : Command
    {
        private readonly IUIManager _uiManager;
        private readonly LogicAtomWindow _window;

        public ShowWindowCommand(IUIManager uiManager, LogicAtomWindow window)
        {
            _uiManager = uiManager;
            _window = window;
        }

        public override void Do()
        {
            _uiManager.ShowWindow(_window);
            OnDone();
        }
    }
}
