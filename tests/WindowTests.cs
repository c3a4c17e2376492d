/*
 * Checks the UI manager's window stack on a freshly booted game. It covers the layer layout under
 * the UI root, closing a window through its view's button, and how modal and blocking windows
 * respond to creation order, closing and Escape. xUnit builds a new instance for each test, so the
 * constructor gives every test its own new save folder while the server fixture stays shared.
 */
using Common;
using Match3Museum.Popup;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using Zenject;

namespace Match3Museum.Tests
{
    public class WindowTests : IClassFixture<ServerFixture>
    {
        private readonly IUIManager _uiManager;

        public WindowTests()
        {
            _uiManager = Game.Start(Game.NewSaveFolder()).Container.Resolve<IUIManager>();
        }

        [Fact]
        public void TheBootPutsTheLayersUnderTheUIRoot()
        {
            var root = Object.FindObjectOfType<UIRoot>();
            var layers = Object.FindObjectOfType<GUILayerHolder>();

            Assert.True(_uiManager.IsInitialized);
            // The layer holder sits under the root's main transform, and its popups layer is the
            // root's own popups transform.
            Assert.Same(root.MainTransform, layers.transform.parent);
            Assert.Same(root.PopupsTransform, layers.GetLayer(GUILayer.Popups));
            Assert.NotNull(layers.GetLayer(GUILayer.Windows));
        }

        [Fact]
        public void PressingTheViewsCloseButtonClosesTheWindowWithItsResult()
        {
            EventArgsGeneric<IWindow, LogicAtomWindowResult> closed = null;
            // Subscribed before the window opens, so the close event's window and result are
            // captured.
            _uiManager.CloseWindowEvent += (sender, e) => closed = e;

            var window = _uiManager.CreateWindow(LogicAtomWindow.RESTART_FIRST_CHAPTER_PROGRESS_REVERTED_WINDOW);
            var view = Object.FindObjectOfType<RestartFirstChapterProgressRevertedWindow>();
            Assert.Same(Object.FindObjectOfType<UIRoot>().PopupsTransform, view.transform.parent);
            Assert.Same(window, _uiManager.GetTopWindow());

            view.GetComponentInChildren<Button>().onClick.Invoke();
            // One frame lets the close and the view's destruction take effect. Assert.False(view)
            // relies on Unity's overloaded bool, which is false for a destroyed object.
            EngineLoop.Frame();

            Assert.Same(window, closed.SomeFirstObject);
            Assert.Equal(LogicAtomWindowResult.Undefined, closed.SomeSecondObject);
            Assert.Null(_uiManager.GetWindow(LogicAtomWindow.RESTART_FIRST_CHAPTER_PROGRESS_REVERTED_WINDOW));
            Assert.False(view);
        }

        [Fact]
        public void ModalWindowsStayOnTopAndEscapeClosesOnlyWhatAllowsIt()
        {
            var modal = _uiManager.CreateWindow(LogicAtomWindow.RESTART_FIRST_CHAPTER_PROGRESS_REVERTED_WINDOW);
            var blocking = _uiManager.CreateWindow(LogicAtomWindow.GALLERY_FLOOR_CLOSED_WINDOW);
            // The modal window stays on top even though the blocking one was created after it.
            Assert.Same(modal, _uiManager.GetTopWindow());

            modal.Close();
            Assert.Same(blocking, _uiManager.GetTopWindow());

            _uiManager.CreateWindow(LogicAtomWindow.VALENTINE_2019_START_WINDOW);
            var escapeEvents = Object.FindObjectOfType<SceneContext>().Container.Resolve<IEscapeEventsManager>();
            escapeEvents.AddBlocker(EscapeEventsBlocker.GDPR);
            // While the GDPR blocker is set, Escape leaves the window open. Once it is removed,
            // Escape closes it.
            PressEscape();
            Assert.NotNull(_uiManager.GetWindow(LogicAtomWindow.VALENTINE_2019_START_WINDOW));

            escapeEvents.RemoveBlocker(EscapeEventsBlocker.GDPR);
            PressEscape();
            Assert.Null(_uiManager.GetWindow(LogicAtomWindow.VALENTINE_2019_START_WINDOW));
            Assert.Same(blocking, _uiManager.GetTopWindow());

            // The blocking window ignores Escape and stays on top.
            PressEscape();
            Assert.Same(blocking, _uiManager.GetTopWindow());
        }

        private static void PressEscape()
        {
            // The key press is only handled during a frame, so one frame runs after it.
            Input.PressKey(KeyCode.Escape);
            EngineLoop.Frame();
        }
    }
}
