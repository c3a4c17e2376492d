/*
 * Latches a flag the first time a version-updated window is about to close, and stays passed
 * thereafter. Windows of other types and null window arguments are ignored. Subscribe and
 * Unsubscribe only attach and detach the before-close handler.
 */
namespace Match3Museum
{
    public class AnyUpdateCheck : CheckBase
    {
        private readonly IUIManager _uiManager;
        private bool _passed;

        public AnyUpdateCheck(IUIManager uiManager, CheckData checkData) : base(checkData)
        {
            _uiManager = uiManager;
        }
        
        private void UiManagerOnBeforeCloseWindow(object sender, Common.EventArgsGeneric<IWindow> e)
        {
            if (e.SomeObject != null)
            {
                if (e.SomeObject.TypeWindow == LogicAtomWindow.VERSION_UPDATED_WINDOW)
                {
                    _passed = true;
                    OnChanged();
                }
            }
        }

        public override bool Passed()
        {
            return _passed;
        }

        public override void Subscribe()
        {
            // Before-close is watched rather than open, so the flag is set as the window is being
            // dismissed.
            _uiManager.BeforeCloseWindow += UiManagerOnBeforeCloseWindow;
        }

        public override void Unsubscribe()
        {
            _uiManager.BeforeCloseWindow -= UiManagerOnBeforeCloseWindow;
        }
    }
}
