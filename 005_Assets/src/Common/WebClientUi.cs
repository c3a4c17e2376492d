/*
 * Keeps the root UI's connection-lost indicator in step with the web client. It computes the state
 * once at construction and again whenever the client's error flag or the top window changes.
 */
using Match3Museum;

namespace Common
{
    /// <summary>
    /// Отображает в UI состояния WebClient'а
    /// </summary>
    public class WebClientUi : IWebClientUi
    {
        private readonly IUIRoot _uiRoot;
        private readonly IWebClient _webClient;
        private readonly IUIManager _uiManager;

        public WebClientUi(IUIRoot uiRoot, IWebClient webClient, IUIManager uiManager)
        {
            _uiRoot = uiRoot;
            _webClient = webClient;
            _uiManager = uiManager;
            // Runs before subscribing, so the indicator is right even if neither event ever fires.
            UpdateState();
            _webClient.IsErrorStateChanged += HandleErrorStateChanged;
            _uiManager.TopWindowChanged += HandleTopWindowChanged;
        }

        void HandleTopWindowChanged(object sender, EventArgsGeneric<IWindow> e)
        {
            UpdateState();
        }

        private void UpdateState()
        {
            // The indicator shows only when the client is in error and no internet-connection
            // warning window is on top; for example, an error with that warning on top gives
            // false.
            var isConnectionLostState = _webClient.IsErrorState && (_uiManager.GetTopWindow() == null || _uiManager.GetTopWindow().TypeWindow != LogicAtomWindow.WARNING_INTERNET_CONNECT);
            _uiRoot.SetConnectionLostState(isConnectionLostState);
        }

        private void HandleErrorStateChanged(object sender, EventArgsGeneric<bool> e)
        {
            UpdateState();
        }
    }
}
