/*
 * A popup view with one interactive element, the close button. It binds that button to the close
 * event source so a controller can handle the click, and it registers no managed elements.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Common {
    public class RestartFirstChapterProgressRevertedWindow : BaseView {
        [SerializeField] private Button _closeButton;

        public override void BindInteractiveUIElements(IUIBinder<EventSources> binder, int id = 0) {
            binder.BindSource(EventSources.WND_RESTART_FIRST_CHAPTER_PROGRESS_REVERTED_CLOSE, new ButtonEventSource(_closeButton));
        }

        public override void RegisterManagedUIElements(IWindow owner) { }
    }
}
